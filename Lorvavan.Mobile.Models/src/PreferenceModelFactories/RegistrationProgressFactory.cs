/*
 * Builds sample RegistrationProgress objects with seed-based strings and flags set by
 * divisibility. Seed 12 is activated (divisible by 4), an existing portal user (3) and registering
 * (2), but has not accepted the terms (needs 5). Seed 60 sets all four flags, and seed 1 sets
 * none. Both Guids are new on each call.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Models.PreferenceModelFactories
{
	public static class RegistrationProgressFactory
	{
		public static RegistrationProgress GetRegistrationProgress(int seed)
		{
			return new RegistrationProgress
			{
				EmailAddress = $"user{seed}@domain.com",
				IsAppActivated = (seed % 4) == 0,
				IsExistingPortalUser = (seed % 3) == 0,
				IsRegistering = (seed % 2) == 0,
				IsTermsAndConditionsAccepted = (seed % 5) == 0,
				Password = $"Password#{seed}",
				SelectedClientGuid = Guid.NewGuid(),
				SelectedClientName = $"Client {seed}",
				SelectedSecurityQuestion = $"Sample security question #{seed}",
				SelectedSecurityQuestionAnswer = $"Answer#{seed}",
				SelfServiceRegistrationGuid = Guid.NewGuid()
			};
		}

		/// <summary>
		/// Yields seeds 1 through count.
		/// </summary>
		public static IEnumerable<RegistrationProgress> GetRegistrationProgresses(int count)
		{
			for (int i = 0; i < count; i++)
				yield return GetRegistrationProgress(i + 1);
		}
	}
}
