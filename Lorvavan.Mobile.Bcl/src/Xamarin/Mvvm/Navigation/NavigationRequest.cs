using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation
{
	public class NavigationRequest
	{
		#region properties

		/// <summary>
		/// The key that identifies the destination view in the navigation
		/// dictionary.
		/// </summary>
		public string PageKey { get; private set; }

		/// <summary>
		/// The parameter used for navigation to the destination view, or
		/// <see langword="null"/>, if no parameter is used.
		/// </summary>
		public object Parameter { get; private set; }

		#endregion

		#region Constructor(s)

		public NavigationRequest(string key)
			: this(key, null)
		{
		}

		/// <summary>
		/// Either value may be null; a null parameter means navigation without a parameter.
		/// </summary>
		public NavigationRequest(string key, object parameter)
		{
			PageKey = key;
			Parameter = parameter;
		}

		#endregion

		#region overrides

		/// <summary>
		/// Equality needs the same key and an equal parameter by the parameter's own Equals, so
		/// reference-type parameters without an override compare by identity.
		/// </summary>
		public override bool Equals(object obj)
		{
			NavigationRequest other = obj as NavigationRequest;
			if (other == null) return false;

			return PageKey == other.PageKey && EqualityComparer<object>.Default.Equals(Parameter, other.Parameter);
		}

		/// <summary>
		/// The hash covers the same two fields Equals compares; null key or parameter hash through
		/// the default comparers without throwing.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = 1751320517;
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PageKey);
			hashCode = hashCode * -1521134295 + EqualityComparer<object>.Default.GetHashCode(Parameter);
			return hashCode;
		}

		#endregion
	}
}
