/*
 * Resource dictionary whose entries are loaded from the XAML tied to its type at runtime.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Theme
{
	public partial class Styles : ResourceDictionary
	{
		/// <summary>
		/// The instance is built only when Value is first read.
		/// </summary>
		private static readonly Lazy<Styles> lazyStyles = new Lazy<Styles>(() => new Styles());

		private void __InitComponentRuntime()
		{
			// Fills this dictionary from the XAML associated with the Styles type.
			this.LoadFromXaml(typeof(Styles));
		}
	}
}
