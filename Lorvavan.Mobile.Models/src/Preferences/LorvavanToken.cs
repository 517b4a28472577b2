/*
 * A pin and token pair compared by value; GetHashCode combines the same two strings that Equals
 * checks.
 */
using System;

namespace Lorvavan.Mobile.Models.Preferences
{
	public class LorvavanToken : ILorvavanPreferenceModel
	{
		public string Pin { get; set; }
		public string Token { get; set; }

		public override bool Equals(object obj)
		{
			return obj is LorvavanToken token &&
				   Pin == token.Pin &&
				   Token == token.Token;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Pin, Token);
		}
	}
}
