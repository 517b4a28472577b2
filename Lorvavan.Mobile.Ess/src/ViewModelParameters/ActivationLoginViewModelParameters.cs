/*
 * Holds one automatic-login flag to pass as a view model parameter, with equality, hashing and
 * text built from that flag alone.
 */
using System;

namespace Lorvavan.Mobile.Ess.ViewModelParameters
{
    /// <summary>
    /// The login view model parameters.
    /// </summary>
    public class ActivationLoginViewModelParameters
    {        
        /// <summary>
        /// Defaults to false, so a bare instance already matches GetDefaultValues.
        /// </summary>
        public bool UseAutomaticLogin { get; set; } = false;

        public override bool Equals(object obj)
        {
            // Null, or an object that is not this type or a subclass, becomes null here and makes
            // Equals return false.
            var that = obj as ActivationLoginViewModelParameters;
            return that != null && UseAutomaticLogin == that.UseAutomaticLogin;
        }

        public override int GetHashCode()
        {
            // Hashes only the flag, so instances that are equal under Equals get equal hashes.
            return HashCode.Combine(UseAutomaticLogin);
        }

        public override string ToString()
        {
            return $"{nameof(UseAutomaticLogin)}: {UseAutomaticLogin}";
        }

        /// <summary>
        /// Builds a new instance on each call, so callers can change it without touching other
        /// copies.
        /// </summary>
        public static ActivationLoginViewModelParameters GetDefaultValues()
        {
            var obj =  new ActivationLoginViewModelParameters
            {
                UseAutomaticLogin = false
            };

            return obj;
        }

    }
}
