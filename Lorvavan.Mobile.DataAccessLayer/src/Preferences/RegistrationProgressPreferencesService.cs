/*
 * Presents the whole registration-progress record as one RegistrationProgress object, built field
 * by field from the reader, writer and deleter services. Get reads all eleven fields and assembles
 * them, Set writes each property through its own writer call, and Remove deletes each entry in
 * turn. Two fields, the password and the security question answer, go through the secure store,
 * whose calls return tasks; this class blocks on those tasks so that its three methods stay
 * synchronous.
 */
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class RegistrationProgressPreferencesService : ILorvavanPreferencesService<RegistrationProgress>
    {
        private readonly IRegistrationProgressPreferencesDeleterService _preferencesDeleter;
        private readonly IRegistrationProgressPreferencesReaderService _preferencesReader;
        private readonly IRegistrationProgressPreferencesWriterService _preferencesWriter;

        public RegistrationProgressPreferencesService(IRegistrationProgressPreferencesDeleterService preferencesDeleter,
            IRegistrationProgressPreferencesReaderService preferencesReader,
            IRegistrationProgressPreferencesWriterService preferencesWriter)
        {
            _preferencesDeleter = preferencesDeleter;
            _preferencesReader = preferencesReader;
            _preferencesWriter = preferencesWriter;
        }

        /// <summary>
        /// Get does not use the CheckHas methods, so a missing entry comes through as whatever
        /// value the reader returns for it, and the returned object cannot tell an unset flag from
        /// a stored false.
        /// </summary>
        public RegistrationProgress Get()
        {
            string emailAddress = _preferencesReader.GetEmailAddress();
            bool isAppActivated = _preferencesReader.GetIsAppActivated();
            bool isExistingPortalUser = _preferencesReader.GetIsExistingPortalUser();
            bool isRegistering = _preferencesReader.GetIsRegistering();
            bool isTermsAndConditionsAccepted = _preferencesReader.GetIsTermsAndConditionsAccepted();
            // Result blocks the calling thread until the secure read finishes; if that read fails,
            // the exception arrives wrapped in an AggregateException.
            string password = _preferencesReader.GetPasswordAsync().Result;
            var selectedClientGuid = _preferencesReader.GetSelectedClientGuid();
            string selectedClientName = _preferencesReader.GetSelectedClientName();
            string selectedSecurityQuestion = _preferencesReader.GetSelectedSecurityQuestion();
            string selectedSecurityQuestionAnswer = _preferencesReader.GetSelectedSecurityQuestionAnswerAsync().Result;
            var selfServiceRegistrationGuid = _preferencesReader.GetSelfServiceRegistrationGuid();

            var registrationProgress = new RegistrationProgress
            {
                EmailAddress = emailAddress,
                IsAppActivated = isAppActivated,
                IsExistingPortalUser = isExistingPortalUser,
                IsRegistering = isRegistering,
                IsTermsAndConditionsAccepted = isTermsAndConditionsAccepted,
                Password = password,
                SelectedClientGuid = selectedClientGuid,
                SelectedClientName = selectedClientName,
                SelectedSecurityQuestion = selectedSecurityQuestion,
                SelectedSecurityQuestionAnswer = selectedSecurityQuestionAnswer,
                SelfServiceRegistrationGuid = selfServiceRegistrationGuid
            };

            return registrationProgress;
        }

        /// <summary>
        /// Each entry is deleted by a separate call, in the same field order as Get and Set; if one
        /// call throws, the entries after it stay in place.
        /// </summary>
        public void Remove()
        {
            _preferencesDeleter.DeleteEmailAddress();
            _preferencesDeleter.DeleteIsAppActivated();
            _preferencesDeleter.DeleteIsExistingPortalUser();
            _preferencesDeleter.DeleteIsRegistering();
            _preferencesDeleter.DeleteIsTermsAndConditionsAccepted();
            // The password and the answer are cleared in the secure store and the rest in the
            // plain store; the deleter hides that split from this class.
            _preferencesDeleter.DeletePassword();
            _preferencesDeleter.DeleteSelectedClientGuid();
            _preferencesDeleter.DeleteSelectedClientName();
            _preferencesDeleter.DeleteSelectedSecurityQuestion();
            _preferencesDeleter.DeleteSelectedSecurityQuestionAnswer();
            _preferencesDeleter.DeleteSelfServiceRegistrationGuid();
        }

        /// <summary>
        /// The secure writers return tasks, but Set is synchronous, so .Wait() blocks the calling
        /// thread until the password and the answer are stored.
        /// </summary>
        public void Set(RegistrationProgress value)
        {
            // value must not be null; its properties are read from here on, so a null value throws
            // before anything is stored.
            _preferencesWriter.SetEmailAddress(value.EmailAddress);
            _preferencesWriter.SetIsAppActivated(value.IsAppActivated);
            _preferencesWriter.SetIsExistingPortalUser(value.IsExistingPortalUser);
            _preferencesWriter.SetIsRegistering(value.IsRegistering);
            _preferencesWriter.SetIsTermsAndConditionsAccepted(value.IsTermsAndConditionsAccepted);
            // The writer stores a null password as an empty string, and the reader's
            // CheckHasPasswordKeyAsync then reports that there is no password.
            _preferencesWriter.SetPasswordAsync(value.Password).Wait();
            _preferencesWriter.SetSelectedClientGuid(value.SelectedClientGuid);
            _preferencesWriter.SetSelectedClientName(value.SelectedClientName);
            _preferencesWriter.SetSelectedSecurityQuestion(value.SelectedSecurityQuestion);
            _preferencesWriter.SetSelectedSecurityQuestionAnswerAsync(value.SelectedSecurityQuestionAnswer).Wait();
            _preferencesWriter.SetSelfServiceRegistrationGuid(value.SelfServiceRegistrationGuid);
        }
    }
}
