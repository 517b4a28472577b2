/*
 * Holds a portal host and a hostname as a preference model, with value equality over both strings.
 */
namespace Lorvavan.Mobile.Models.Preferences
{
	public class ConnectionInformation : ILorvavanPreferenceModel
	{
		public string PortalHost { get; set; }
		public string Hostname { get; set; }

		public override bool Equals(object obj)
		{
			return obj is ConnectionInformation information &&
				   PortalHost == information.PortalHost &&
				   Hostname == information.Hostname;
		}

		/// <summary>
		/// Folds in the same two fields that Equals compares, so equal objects hash alike.
		/// EqualityComparer&lt;string&gt;.Default hashes a null string without throwing.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = -1033240951;
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(PortalHost);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(Hostname);
			return hashCode;
		}
	}
}
