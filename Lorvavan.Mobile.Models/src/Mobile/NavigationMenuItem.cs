/*
 * A bindable navigation menu entry holding its order, icon, title and destination Type, all fixed
 * at construction. Only HasAlert can change later, and it goes through ObservableObject.Set so
 * bound views get a property-changed notice.
 */
using System;
using GalaSoft.MvvmLight;

namespace Lorvavan.Mobile.Models.Mobile
{
	public class NavigationMenuItem : ObservableObject
	{
		private bool hasAlert;

		public int Order { get; private set; }
		public string Icon { get; private set; }
		public string Title { get; private set; }
		public Type NavigationDestinationType { get; private set; }
		public bool IsAdminItem { get; private set; }

		public bool HasAlert
		{
			get => hasAlert;
			set => Set(nameof(HasAlert), ref hasAlert, value);
		}

		/// <summary>
		/// Shorthand for a non-admin item; it forwards isAdminItem as false.
		/// </summary>
		public NavigationMenuItem(int order,
							      string icon,
								  string title,
								  Type navigationDestinationType)
			: this(order, icon, title, navigationDestinationType, false)
		{
		}

		public NavigationMenuItem(int order,
								  string icon,
								  string title,
							      Type navigationDestinationType,
								  bool isAdminItem)
		{
			Order = order;
			Icon = icon;
			Title = title;
			NavigationDestinationType = navigationDestinationType;
			IsAdminItem = isAdminItem;

			HasAlert = false;
		}
	}
}
