/*
 * Registration state stored as a preference model. It holds the entered email and password, the
 * security question and answer, the chosen client, a self-service registration Guid and four
 * progress flags. Equals and GetHashCode both cover all eleven properties, so two records match
 * only when every field matches.
 */
using System;

namespace Lorvavan.Mobile.Models.Preferences
{
	public class RegistrationProgress : ILorvavanPreferenceModel
	{
		public string EmailAddress { get; set; }
		public bool IsAppActivated { get; set; }
		public bool IsExistingPortalUser { get; set; }
		public bool IsRegistering { get; set; }
		public bool IsTermsAndConditionsAccepted { get; set; }
		public string Password { get; set; }
		public Guid SelectedClientGuid { get; set; }
		public string SelectedClientName { get; set; }
		public string SelectedSecurityQuestion { get; set; }
		public string SelectedSecurityQuestionAnswer { get; set; }
		public Guid SelfServiceRegistrationGuid { get; set; }

		/// <summary>
		/// Strings are compared with ==, which is ordinal and case-sensitive, so "A@x" and "a@x"
		/// make records unequal. Guids compare by value.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is RegistrationProgress progress &&
				   EmailAddress == progress.EmailAddress &&
				   IsAppActivated == progress.IsAppActivated &&
				   IsExistingPortalUser == progress.IsExistingPortalUser &&
				   IsRegistering == progress.IsRegistering &&
				   IsTermsAndConditionsAccepted == progress.IsTermsAndConditionsAccepted &&
				   Password == progress.Password &&
				   SelectedClientGuid.Equals(progress.SelectedClientGuid) &&
				   SelectedClientName == progress.SelectedClientName &&
				   SelectedSecurityQuestion == progress.SelectedSecurityQuestion &&
				   SelectedSecurityQuestionAnswer == progress.SelectedSecurityQuestionAnswer &&
				   SelfServiceRegistrationGuid.Equals(progress.SelfServiceRegistrationGuid);
		}

		/// <summary>
		/// Adds the same eleven fields as Equals, in the same order, so equal records get equal
		/// hash codes. Every property is settable, so changing one after the record is placed in a
		/// hash-based collection changes its hash, and the collection can no longer find it.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = new HashCode();
			hashCode.Add(EmailAddress);
			hashCode.Add(IsAppActivated);
			hashCode.Add(IsExistingPortalUser);
			hashCode.Add(IsRegistering);
			hashCode.Add(IsTermsAndConditionsAccepted);
			hashCode.Add(Password);
			hashCode.Add(SelectedClientGuid);
			hashCode.Add(SelectedClientName);
			hashCode.Add(SelectedSecurityQuestion);
			hashCode.Add(SelectedSecurityQuestionAnswer);
			hashCode.Add(SelfServiceRegistrationGuid);
			return hashCode.ToHashCode();
		}
	}
}
