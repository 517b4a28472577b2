/*
 * Creates pages or popups by reflection from a type and an optional constructor argument, first
 * checking that the type derives from one of the allowed visual element bases.
 */
using System;
using System.Linq;
using Unity;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Ui
{
	public partial class ViewInstantiator : IViewInstantiator
	{
		#region private methods

		private object[] BuildParameters(object parameter)
		{
			// Returning null rather than a one-element array lets Activator.CreateInstance pick
			// the parameterless constructor; a non-null value selects a one-argument constructor
			// that accepts that value's type.
			if (parameter == null) return null;

			return new[] { parameter };
		}

		#endregion

		private readonly Type[] ALLOWED_VISUAL_ELEMENT_TYPES = { typeof(Page), typeof(global::Xamarin.CommunityToolkit.UI.Views.Popup) };

		public T InitializeView<T>(Type pageType)
			where T : VisualElement
		{
			return this.InitializeView<T>(pageType, null);
		}

		/// <summary>
		/// Builds the view through the constructor that takes the parameter, or the parameterless one for null.
		/// </summary>
		public T InitializeView<T>(Type pageType, object constructorParameter)
			where T : VisualElement
		{
			// Accepts Page, Popup and their subclasses, and throws for any other type before
			// construction; the cast to T is a separate step, so the created element must also be
			// a T.
			if (!ALLOWED_VISUAL_ELEMENT_TYPES.Any(allowedType => allowedType.IsAssignableFrom(pageType)))
				throw new ArgumentException($"{pageType} is not a page or popup", nameof(pageType));

			return (T)Activator.CreateInstance(pageType, BuildParameters(constructorParameter));
		}
	}
}
