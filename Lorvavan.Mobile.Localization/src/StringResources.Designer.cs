namespace Lorvavan.Mobile.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class StringResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lorvavan.Mobile.Localization.StringResources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get;
            set;
        }

        internal StringResources() {
        }

        public static string GetStringByKey(string key)
        {
            return StringResources.ResourceManager.GetString(key, StringResources.Culture);
        }

        public static string GetStringByKey(string key, System.Globalization.CultureInfo culture)
        {
            return StringResources.ResourceManager.GetString(key, culture);
        }

        public static string ActivationLoginView_InstructionsText {
            get {
                return GetStringByKey("ActivationLoginView_InstructionsText");
            }
        }

        public static string ActivationLoginView_LoadingUserProfile {
            get {
                return GetStringByKey("ActivationLoginView_LoadingUserProfile");
            }
        }

        public static string ActivationLoginView_RegisterButtonText {
            get {
                return GetStringByKey("ActivationLoginView_RegisterButtonText");
            }
        }

        public static string ActivationLoginView_Title {
            get {
                return GetStringByKey("ActivationLoginView_Title");
            }
        }

        public static string ActivationLoginView_WelcomeText {
            get {
                return GetStringByKey("ActivationLoginView_WelcomeText");
            }
        }

        public static string ActivationStepsView_PermissionsStepText {
            get {
                return GetStringByKey("ActivationStepsView_PermissionsStepText");
            }
        }

        public static string ActivationStepsView_ProfileStepText {
            get {
                return GetStringByKey("ActivationStepsView_ProfileStepText");
            }
        }

        public static string ActivationStepsView_StepsOverviewText {
            get {
                return GetStringByKey("ActivationStepsView_StepsOverviewText");
            }
        }

        public static string ActivationStepsView_Title {
            get {
                return GetStringByKey("ActivationStepsView_Title");
            }
        }

        public static string ActivationStepsView_TokenStepText {
            get {
                return GetStringByKey("ActivationStepsView_TokenStepText");
            }
        }

        public static string ActivationSuccessView_ContinueButtonText {
            get {
                return GetStringByKey("ActivationSuccessView_ContinueButtonText");
            }
        }

        public static string ActivationSuccessView_StatusText {
            get {
                return GetStringByKey("ActivationSuccessView_StatusText");
            }
        }

        public static string ActivationSuccessView_Title {
            get {
                return GetStringByKey("ActivationSuccessView_Title");
            }
        }

        public static string AdminShiftOfferDetailsView_ApproveButtonText {
            get {
                return GetStringByKey("AdminShiftOfferDetailsView_ApproveButtonText");
            }
        }

        public static string AdminShiftOfferDetailsView_DeclineButtonText {
            get {
                return GetStringByKey("AdminShiftOfferDetailsView_DeclineButtonText");
            }
        }

        public static string AdminShiftOffersIndexView_Title {
            get {
                return GetStringByKey("AdminShiftOffersIndexView_Title");
            }
        }

        public static string AuthenticationStatus_AccountLockedOut {
            get {
                return GetStringByKey("AuthenticationStatus_AccountLockedOut");
            }
        }

        public static string AuthenticationStatus_AccountTimedOut {
            get {
                return GetStringByKey("AuthenticationStatus_AccountTimedOut");
            }
        }

        public static string AuthenticationStatus_ExpiredPwd {
            get {
                return GetStringByKey("AuthenticationStatus_ExpiredPwd");
            }
        }

        public static string AuthenticationStatus_ExpiredPwdWarning {
            get {
                return GetStringByKey("AuthenticationStatus_ExpiredPwdWarning");
            }
        }

        public static string AuthenticationStatus_InvalidPassword {
            get {
                return GetStringByKey("AuthenticationStatus_InvalidPassword");
            }
        }

        public static string AuthenticationStatus_InvalidUserName {
            get {
                return GetStringByKey("AuthenticationStatus_InvalidUserName");
            }
        }

        public static string AuthenticationStatus_RequireResetPwd {
            get {
                return GetStringByKey("AuthenticationStatus_RequireResetPwd");
            }
        }

        public static string AuthenticationStatus_SsoIdpFailure {
            get {
                return GetStringByKey("AuthenticationStatus_SsoIdpFailure");
            }
        }

        public static string AuthenticationStatus_UnknownError {
            get {
                return GetStringByKey("AuthenticationStatus_UnknownError");
            }
        }

        public static string AuthenticationStatus_UserLoginDisabled {
            get {
                return GetStringByKey("AuthenticationStatus_UserLoginDisabled");
            }
        }

        public static string CreateTokenView_ConfirmPinStatus {
            get {
                return GetStringByKey("CreateTokenView_ConfirmPinStatus");
            }
        }

        public static string CreateTokenView_CreatePinStatus {
            get {
                return GetStringByKey("CreateTokenView_CreatePinStatus");
            }
        }

        public static string CreateTokenView_PinsDontMatchError {
            get {
                return GetStringByKey("CreateTokenView_PinsDontMatchError");
            }
        }

        public static string CreateTokenView_ResetButtonText {
            get {
                return GetStringByKey("CreateTokenView_ResetButtonText");
            }
        }

        public static string CreateTokenView_SkipButtonText {
            get {
                return GetStringByKey("CreateTokenView_SkipButtonText");
            }
        }

        public static string CreateTokenView_SkipGeneratingPromptMessage {
            get {
                return GetStringByKey("CreateTokenView_SkipGeneratingPromptMessage");
            }
        }

        public static string CreateTokenView_SkipGeneratingPromptTitle {
            get {
                return GetStringByKey("CreateTokenView_SkipGeneratingPromptTitle");
            }
        }

        public static string CreateTokenView_StartOverPromptMessage {
            get {
                return GetStringByKey("CreateTokenView_StartOverPromptMessage");
            }
        }

        public static string CreateTokenView_Title {
            get {
                return GetStringByKey("CreateTokenView_Title");
            }
        }

        public static string DeviceRegistrationView_RegistrationFailed {
            get {
                return GetStringByKey("DeviceRegistrationView_RegistrationFailed");
            }
        }

        public static string ErrorView_ApiDownErrorMessage {
            get {
                return GetStringByKey("ErrorView_ApiDownErrorMessage");
            }
        }

        public static string ErrorView_NoInternetConnectionErrorMessage {
            get {
                return GetStringByKey("ErrorView_NoInternetConnectionErrorMessage");
            }
        }

        public static string FacialCenterView_Title {
            get {
                return GetStringByKey("FacialCenterView_Title");
            }
        }

        public static string FingerprintCenterView_Title {
            get {
                return GetStringByKey("FingerprintCenterView_Title");
            }
        }

        public static string ForgotPasswordNewPasswordView_ChangePasswordButtonText {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_ChangePasswordButtonText");
            }
        }

        public static string ForgotPasswordNewPasswordView_EnterNewPasswordSubtitleText {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_EnterNewPasswordSubtitleText");
            }
        }

        public static string ForgotPasswordNewPasswordView_Password1EntryLabelText {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_Password1EntryLabelText");
            }
        }

        public static string ForgotPasswordNewPasswordView_Password2EntryLabelText {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_Password2EntryLabelText");
            }
        }

        public static string ForgotPasswordNewPasswordView_SubtitleInstructionsText {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_SubtitleInstructionsText");
            }
        }

        public static string ForgotPasswordNewPasswordView_Title {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_Title");
            }
        }

        public static string ForgotPasswordNewPasswordView_UpdatePasswordResultUserNotFound {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_UpdatePasswordResultUserNotFound");
            }
        }

        public static string ForgotPasswordNewPasswordView_UpdatePasswordResultUserPasswordRecoveryLinkExpired {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_UpdatePasswordResultUserPasswordRecoveryLinkExpired");
            }
        }

        public static string ForgotPasswordNewPasswordView_UpdatePasswordResultUserPasswordRecoveryNotFound {
            get {
                return GetStringByKey("ForgotPasswordNewPasswordView_UpdatePasswordResultUserPasswordRecoveryNotFound");
            }
        }

        public static string ForgotPasswordRequestConfirmationView_EmailInstructionsText {
            get {
                return GetStringByKey("ForgotPasswordRequestConfirmationView_EmailInstructionsText");
            }
        }

        public static string ForgotPasswordRequestConfirmationView_Title {
            get {
                return GetStringByKey("ForgotPasswordRequestConfirmationView_Title");
            }
        }

        public static string ForgotPasswordRequestView_EmailFailedMessage {
            get {
                return GetStringByKey("ForgotPasswordRequestView_EmailFailedMessage");
            }
        }

        public static string ForgotPasswordRequestView_EmailNotFoundMessage {
            get {
                return GetStringByKey("ForgotPasswordRequestView_EmailNotFoundMessage");
            }
        }

        public static string ForgotPasswordRequestView_EnterUsernameSubtitleText {
            get {
                return GetStringByKey("ForgotPasswordRequestView_EnterUsernameSubtitleText");
            }
        }

        public static string ForgotPasswordRequestView_RequestButtonText {
            get {
                return GetStringByKey("ForgotPasswordRequestView_RequestButtonText");
            }
        }

        public static string ForgotPasswordRequestView_RequestFailedTitle {
            get {
                return GetStringByKey("ForgotPasswordRequestView_RequestFailedTitle");
            }
        }

        public static string ForgotPasswordRequestView_Title {
            get {
                return GetStringByKey("ForgotPasswordRequestView_Title");
            }
        }

        public static string ForgotPasswordRequestView_UsernameLabelText {
            get {
                return GetStringByKey("ForgotPasswordRequestView_UsernameLabelText");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_AnswerPlaceholder {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_AnswerPlaceholder");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_QuestionValidationResultIncorrectAnswer {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_QuestionValidationResultIncorrectAnswer");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_QuestionValidationResultLinkExpired {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_QuestionValidationResultLinkExpired");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_QuestionValidationResultLinkNoLongerExists {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_QuestionValidationResultLinkNoLongerExists");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_QuestionValidationResultUserAccountDisabled {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_QuestionValidationResultUserAccountDisabled");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_QuestionValidationResultUserNotFound {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_QuestionValidationResultUserNotFound");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_RetrievalStatusInvalidRequest {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_RetrievalStatusInvalidRequest");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_RetrievalStatusLinkExpired {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_RetrievalStatusLinkExpired");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_RetrievalStatusUserDoesNotExist {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_RetrievalStatusUserDoesNotExist");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_SecurityQuestionInstructionsText {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_SecurityQuestionInstructionsText");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_SecurityQuestionSubtitleText {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_SecurityQuestionSubtitleText");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_Title {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_Title");
            }
        }

        public static string ForgotPasswordSecurityQuestionView_VerifyButtonText {
            get {
                return GetStringByKey("ForgotPasswordSecurityQuestionView_VerifyButtonText");
            }
        }

        public static string ForgotPasswordSuccessView_ConfirmationLabel {
            get {
                return GetStringByKey("ForgotPasswordSuccessView_ConfirmationLabel");
            }
        }

        public static string ForgotPasswordSuccessView_Title {
            get {
                return GetStringByKey("ForgotPasswordSuccessView_Title");
            }
        }

        public static string Generic_AbbreviatedPermanent {
            get {
                return GetStringByKey("Generic_AbbreviatedPermanent");
            }
        }

        public static string Generic_AbbreviatedTemporary {
            get {
                return GetStringByKey("Generic_AbbreviatedTemporary");
            }
        }

        public static string Generic_AcquiringGpsLocation {
            get {
                return GetStringByKey("Generic_AcquiringGpsLocation");
            }
        }

        public static string Generic_Action {
            get {
                return GetStringByKey("Generic_Action");
            }
        }

        public static string Generic_Cancel {
            get {
                return GetStringByKey("Generic_Cancel");
            }
        }

        public static string Generic_Choose {
            get {
                return GetStringByKey("Generic_Choose");
            }
        }

        public static string Generic_Client {
            get {
                return GetStringByKey("Generic_Client");
            }
        }

        public static string Generic_Clients {
            get {
                return GetStringByKey("Generic_Clients");
            }
        }

        public static string Generic_Confirm {
            get {
                return GetStringByKey("Generic_Confirm");
            }
        }

        public static string Generic_Continue {
            get {
                return GetStringByKey("Generic_Continue");
            }
        }

        public static string Generic_Dismiss {
            get {
                return GetStringByKey("Generic_Dismiss");
            }
        }

        public static string Generic_Division {
            get {
                return GetStringByKey("Generic_Division");
            }
        }

        public static string Generic_Divisions {
            get {
                return GetStringByKey("Generic_Divisions");
            }
        }

        public static string Generic_Domain {
            get {
                return GetStringByKey("Generic_Domain");
            }
        }

        public static string Generic_Domains {
            get {
                return GetStringByKey("Generic_Domains");
            }
        }

        public static string Generic_Done {
            get {
                return GetStringByKey("Generic_Done");
            }
        }

        public static string Generic_DownloadingStatusText {
            get {
                return GetStringByKey("Generic_DownloadingStatusText");
            }
        }

        public static string Generic_EnterPin {
            get {
                return GetStringByKey("Generic_EnterPin");
            }
        }

        public static string Generic_Error {
            get {
                return GetStringByKey("Generic_Error");
            }
        }

        public static string Generic_EssAbbreviation {
            get {
                return GetStringByKey("Generic_EssAbbreviation");
            }
        }

        public static string Generic_Exit {
            get {
                return GetStringByKey("Generic_Exit");
            }
        }

        public static string Generic_ExitPromptMessage {
            get {
                return GetStringByKey("Generic_ExitPromptMessage");
            }
        }

        public static string Generic_ForgotPasswordQuestionLabel {
            get {
                return GetStringByKey("Generic_ForgotPasswordQuestionLabel");
            }
        }

        public static string Generic_Loading {
            get {
                return GetStringByKey("Generic_Loading");
            }
        }

        public static string Generic_Map {
            get {
                return GetStringByKey("Generic_Map");
            }
        }

        public static string Generic_Message {
            get {
                return GetStringByKey("Generic_Message");
            }
        }

        public static string Generic_Next {
            get {
                return GetStringByKey("Generic_Next");
            }
        }

        public static string Generic_No {
            get {
                return GetStringByKey("Generic_No");
            }
        }

        public static string Generic_NoRecordsToDisplay {
            get {
                return GetStringByKey("Generic_NoRecordsToDisplay");
            }
        }

        public static string Generic_NotAuthorized {
            get {
                return GetStringByKey("Generic_NotAuthorized");
            }
        }

        public static string Generic_NotPurchasedMobileSelfService {
            get {
                return GetStringByKey("Generic_NotPurchasedMobileSelfService");
            }
        }

        public static string Generic_Ok {
            get {
                return GetStringByKey("Generic_Ok");
            }
        }

        public static string Generic_Password {
            get {
                return GetStringByKey("Generic_Password");
            }
        }

        public static string Generic_Permanent {
            get {
                return GetStringByKey("Generic_Permanent");
            }
        }

        public static string Generic_PermissionError {
            get {
                return GetStringByKey("Generic_PermissionError");
            }
        }

        public static string Generic_PinEntryPlaceholder {
            get {
                return GetStringByKey("Generic_PinEntryPlaceholder");
            }
        }

        public static string Generic_PinValidationError {
            get {
                return GetStringByKey("Generic_PinValidationError");
            }
        }

        public static string Generic_PunchActionFailedNoLocationPermissionError {
            get {
                return GetStringByKey("Generic_PunchActionFailedNoLocationPermissionError");
            }
        }

        public static string Generic_Refresh {
            get {
                return GetStringByKey("Generic_Refresh");
            }
        }

        public static string Generic_Registration_CancelDialogMessage {
            get {
                return GetStringByKey("Generic_Registration_CancelDialogMessage");
            }
        }

        public static string Generic_Registration_CancelDialogTitle {
            get {
                return GetStringByKey("Generic_Registration_CancelDialogTitle");
            }
        }

        public static string Generic_Retry {
            get {
                return GetStringByKey("Generic_Retry");
            }
        }

        public static string Generic_Save {
            get {
                return GetStringByKey("Generic_Save");
            }
        }

        public static string Generic_ServerError {
            get {
                return GetStringByKey("Generic_ServerError");
            }
        }

        public static string Generic_SignIn {
            get {
                return GetStringByKey("Generic_SignIn");
            }
        }

        public static string Generic_SignInError {
            get {
                return GetStringByKey("Generic_SignInError");
            }
        }

        public static string Generic_SignOut {
            get {
                return GetStringByKey("Generic_SignOut");
            }
        }

        public static string Generic_Start {
            get {
                return GetStringByKey("Generic_Start");
            }
        }

        public static string Generic_Submit {
            get {
                return GetStringByKey("Generic_Submit");
            }
        }

        public static string Generic_Success {
            get {
                return GetStringByKey("Generic_Success");
            }
        }

        public static string Generic_Temporary {
            get {
                return GetStringByKey("Generic_Temporary");
            }
        }

        public static string Generic_UnexpectedServerResponse {
            get {
                return GetStringByKey("Generic_UnexpectedServerResponse");
            }
        }

        public static string Generic_UnhandledCaseFormatText {
            get {
                return GetStringByKey("Generic_UnhandledCaseFormatText");
            }
        }

        public static string Generic_Username {
            get {
                return GetStringByKey("Generic_Username");
            }
        }

        public static string Generic_View {
            get {
                return GetStringByKey("Generic_View");
            }
        }

        public static string Generic_View_AllCaps {
            get {
                return GetStringByKey("Generic_View_AllCaps");
            }
        }

        public static string Generic_Warning {
            get {
                return GetStringByKey("Generic_Warning");
            }
        }

        public static string Generic_Yes {
            get {
                return GetStringByKey("Generic_Yes");
            }
        }

        public static string HomeView_AdminSectionHeading {
            get {
                return GetStringByKey("HomeView_AdminSectionHeading");
            }
        }

        public static string HomeView_MyNotificationsMenuItemTitle {
            get {
                return GetStringByKey("HomeView_MyNotificationsMenuItemTitle");
            }
        }

        public static string HomeView_Title {
            get {
                return GetStringByKey("HomeView_Title");
            }
        }

        public static string HomeView_WelcomeText {
            get {
                return GetStringByKey("HomeView_WelcomeText");
            }
        }

        public static string IssueSubmissionPrompter_DialogMessage {
            get {
                return GetStringByKey("IssueSubmissionPrompter_DialogMessage");
            }
        }

        public static string IssueSubmissionPrompter_DialogTitle {
            get {
                return GetStringByKey("IssueSubmissionPrompter_DialogTitle");
            }
        }

        public static string LoginCredentialsView_CreateTokenText {
            get {
                return GetStringByKey("LoginCredentialsView_CreateTokenText");
            }
        }

        public static string LoginCredentialsView_LoggingInStatus {
            get {
                return GetStringByKey("LoginCredentialsView_LoggingInStatus");
            }
        }

        public static string LoginCredentialsView_LogInErrorTitle {
            get {
                return GetStringByKey("LoginCredentialsView_LogInErrorTitle");
            }
        }

        public static string LoginCredentialsView_Title {
            get {
                return GetStringByKey("LoginCredentialsView_Title");
            }
        }

        public static string LoginTokenView_ForgotTokenButtonText {
            get {
                return GetStringByKey("LoginTokenView_ForgotTokenButtonText");
            }
        }

        public static string LoginTokenView_ForgotTokenRegionHeader {
            get {
                return GetStringByKey("LoginTokenView_ForgotTokenRegionHeader");
            }
        }

        public static string LoginTokenView_IncorrectPinError {
            get {
                return GetStringByKey("LoginTokenView_IncorrectPinError");
            }
        }

        public static string LoginTokenView_RegistrationButtonText {
            get {
                return GetStringByKey("LoginTokenView_RegistrationButtonText");
            }
        }

        public static string LoginTokenView_RegistrationRegionHeader {
            get {
                return GetStringByKey("LoginTokenView_RegistrationRegionHeader");
            }
        }

        public static string LoginTokenView_Title {
            get {
                return GetStringByKey("LoginTokenView_Title");
            }
        }

        public static string MemoryView_Title {
            get {
                return GetStringByKey("MemoryView_Title");
            }
        }

        public static string ModifyProfileSettingsView_ChangeButtonText {
            get {
                return GetStringByKey("ModifyProfileSettingsView_ChangeButtonText");
            }
        }

        public static string ModifyProfileSettingsView_ChangePermissionsInstructionsAndroid {
            get {
                return GetStringByKey("ModifyProfileSettingsView_ChangePermissionsInstructionsAndroid");
            }
        }

        public static string ModifyProfileSettingsView_ChangePermissionsInstructionsIos {
            get {
                return GetStringByKey("ModifyProfileSettingsView_ChangePermissionsInstructionsIos");
            }
        }

        public static string ModifyProfileSettingsView_ClientNameLabelText {
            get {
                return GetStringByKey("ModifyProfileSettingsView_ClientNameLabelText");
            }
        }

        public static string ModifyProfileSettingsView_DivisionNameLabelText {
            get {
                return GetStringByKey("ModifyProfileSettingsView_DivisionNameLabelText");
            }
        }

        public static string ModifyProfileSettingsView_EmployeeNameLabelText {
            get {
                return GetStringByKey("ModifyProfileSettingsView_EmployeeNameLabelText");
            }
        }

        public static string ModifyProfileSettingsView_PermissionsLabelText {
            get {
                return GetStringByKey("ModifyProfileSettingsView_PermissionsLabelText");
            }
        }

        public static string ModifyProfileSettingsView_PermissionsWarningText {
            get {
                return GetStringByKey("ModifyProfileSettingsView_PermissionsWarningText");
            }
        }

        public static string ModifyProfileSettingsView_Title {
            get {
                return GetStringByKey("ModifyProfileSettingsView_Title");
            }
        }

        public static string ModifyProfileSettingsView_UsernameLabelText {
            get {
                return GetStringByKey("ModifyProfileSettingsView_UsernameLabelText");
            }
        }

        public static string MyNotificationDetailsView_AutomatedProcessFallbackLabelText {
            get {
                return GetStringByKey("MyNotificationDetailsView_AutomatedProcessFallbackLabelText");
            }
        }

        public static string MyNotificationDetailsView_ExpirationDateLabelText {
            get {
                return GetStringByKey("MyNotificationDetailsView_ExpirationDateLabelText");
            }
        }

        public static string MyNotificationDetailsView_MessageLabelText {
            get {
                return GetStringByKey("MyNotificationDetailsView_MessageLabelText");
            }
        }

        public static string MyNotificationDetailsView_PriorityImportantLabelText {
            get {
                return GetStringByKey("MyNotificationDetailsView_PriorityImportantLabelText");
            }
        }

        public static string MyNotificationDetailsView_PriorityLabelText {
            get {
                return GetStringByKey("MyNotificationDetailsView_PriorityLabelText");
            }
        }

        public static string MyNotificationDetailsView_PriorityStandardLabelText {
            get {
                return GetStringByKey("MyNotificationDetailsView_PriorityStandardLabelText");
            }
        }

        public static string MyNotificationDetailsView_ReceivedDateLabelText {
            get {
                return GetStringByKey("MyNotificationDetailsView_ReceivedDateLabelText");
            }
        }

        public static string MyNotificationDetailsView_SentByLabelText {
            get {
                return GetStringByKey("MyNotificationDetailsView_SentByLabelText");
            }
        }

        public static string MyNotificationDetailsView_Title {
            get {
                return GetStringByKey("MyNotificationDetailsView_Title");
            }
        }

        public static string MyNotificationsIndexView_FilterAllButtonText {
            get {
                return GetStringByKey("MyNotificationsIndexView_FilterAllButtonText");
            }
        }

        public static string MyNotificationsIndexView_FilterNewButtonText {
            get {
                return GetStringByKey("MyNotificationsIndexView_FilterNewButtonText");
            }
        }

        public static string MyNotificationsIndexView_NoNotificationsFound {
            get {
                return GetStringByKey("MyNotificationsIndexView_NoNotificationsFound");
            }
        }

        public static string MyNotificationsIndexView_NotificationRetrievalFailure {
            get {
                return GetStringByKey("MyNotificationsIndexView_NotificationRetrievalFailure");
            }
        }

        public static string MyNotificationsIndexView_Title {
            get {
                return GetStringByKey("MyNotificationsIndexView_Title");
            }
        }

        public static string MyPayStatementDetailsView_CheckAmountHeaderText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_CheckAmountHeaderText");
            }
        }

        public static string MyPayStatementDetailsView_CheckDateLabelText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_CheckDateLabelText");
            }
        }

        public static string MyPayStatementDetailsView_CheckNumberLabelText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_CheckNumberLabelText");
            }
        }

        public static string MyPayStatementDetailsView_DeductionsLabelText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_DeductionsLabelText");
            }
        }

        public static string MyPayStatementDetailsView_DownloadButtonText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_DownloadButtonText");
            }
        }

        public static string MyPayStatementDetailsView_DownloadErrorMessage {
            get {
                return GetStringByKey("MyPayStatementDetailsView_DownloadErrorMessage");
            }
        }

        public static string MyPayStatementDetailsView_DownloadPayStatementExistsPrompt {
            get {
                return GetStringByKey("MyPayStatementDetailsView_DownloadPayStatementExistsPrompt");
            }
        }

        public static string MyPayStatementDetailsView_EarningsHeadingText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_EarningsHeadingText");
            }
        }

        public static string MyPayStatementDetailsView_GrossLabelText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_GrossLabelText");
            }
        }

        public static string MyPayStatementDetailsView_HoursLabelText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_HoursLabelText");
            }
        }

        public static string MyPayStatementDetailsView_LoadPayStatementFailed {
            get {
                return GetStringByKey("MyPayStatementDetailsView_LoadPayStatementFailed");
            }
        }

        public static string MyPayStatementDetailsView_NetLabelText {
            get {
                return GetStringByKey("MyPayStatementDetailsView_NetLabelText");
            }
        }

        public static string MyPayStatementDetailsView_Title {
            get {
                return GetStringByKey("MyPayStatementDetailsView_Title");
            }
        }

        public static string MyPayStatementsIndexView_GrossPayLabelText {
            get {
                return GetStringByKey("MyPayStatementsIndexView_GrossPayLabelText");
            }
        }

        public static string MyPayStatementsIndexView_HoursLabelText {
            get {
                return GetStringByKey("MyPayStatementsIndexView_HoursLabelText");
            }
        }

        public static string MyPayStatementsIndexView_MethodLabelText {
            get {
                return GetStringByKey("MyPayStatementsIndexView_MethodLabelText");
            }
        }

        public static string MyPayStatementsIndexView_NetPayLabelText {
            get {
                return GetStringByKey("MyPayStatementsIndexView_NetPayLabelText");
            }
        }

        public static string MyPayStatementsIndexView_NoStatementsFoundErrorMessage {
            get {
                return GetStringByKey("MyPayStatementsIndexView_NoStatementsFoundErrorMessage");
            }
        }

        public static string MyScheduleDetailsView_CooldownAlertMessage {
            get {
                return GetStringByKey("MyScheduleDetailsView_CooldownAlertMessage");
            }
        }

        public static string MyScheduleDetailsView_UserCancelledPendingPunchActionMessagePrompt {
            get {
                return GetStringByKey("MyScheduleDetailsView_UserCancelledPendingPunchActionMessagePrompt");
            }
        }

        public static string MySchedulesIndexView_NoSchedulesFound {
            get {
                return GetStringByKey("MySchedulesIndexView_NoSchedulesFound");
            }
        }

        public static string MySchedulesIndexView_Title {
            get {
                return GetStringByKey("MySchedulesIndexView_Title");
            }
        }

        public static string MyShiftOfferDetailsView_AcceptButtonText {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_AcceptButtonText");
            }
        }

        public static string MyShiftOfferDetailsView_AcceptFailedDialogText {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_AcceptFailedDialogText");
            }
        }

        public static string MyShiftOfferDetailsView_AddressTitleLabel {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_AddressTitleLabel");
            }
        }

        public static string MyShiftOfferDetailsView_DateTitleLabel {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_DateTitleLabel");
            }
        }

        public static string MyShiftOfferDetailsView_DeclineButtonText {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_DeclineButtonText");
            }
        }

        public static string MyShiftOfferDetailsView_DeclineFailedDialogText {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_DeclineFailedDialogText");
            }
        }

        public static string MyShiftOfferDetailsView_OfferMessageTitle {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_OfferMessageTitle");
            }
        }

        public static string MyShiftOfferDetailsView_PositionTitleLabel {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_PositionTitleLabel");
            }
        }

        public static string MyShiftOfferDetailsView_PublishedTitleLabel {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_PublishedTitleLabel");
            }
        }

        public static string MyShiftOfferDetailsView_RecipientTitleLabel {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_RecipientTitleLabel");
            }
        }

        public static string MyShiftOfferDetailsView_RespondedTitleLabel {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_RespondedTitleLabel");
            }
        }

        public static string MyShiftOfferDetailsView_StatusLabelText {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_StatusLabelText");
            }
        }

        public static string MyShiftOfferDetailsView_TimeTitleLabel {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_TimeTitleLabel");
            }
        }

        public static string MyShiftOfferDetailsView_Title {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_Title");
            }
        }

        public static string MyShiftOfferDetailsView_WorksiteTitleLabel {
            get {
                return GetStringByKey("MyShiftOfferDetailsView_WorksiteTitleLabel");
            }
        }

        public static string MyShiftOffersIndexView_Title {
            get {
                return GetStringByKey("MyShiftOffersIndexView_Title");
            }
        }

        public static string MyShiftOfferStatuses_Approved {
            get {
                return GetStringByKey("MyShiftOfferStatuses_Approved");
            }
        }

        public static string MyShiftOfferStatuses_Closed {
            get {
                return GetStringByKey("MyShiftOfferStatuses_Closed");
            }
        }

        public static string MyShiftOfferStatuses_Declined {
            get {
                return GetStringByKey("MyShiftOfferStatuses_Declined");
            }
        }

        public static string MyShiftOfferStatuses_New {
            get {
                return GetStringByKey("MyShiftOfferStatuses_New");
            }
        }

        public static string MyShiftOfferStatuses_Pending {
            get {
                return GetStringByKey("MyShiftOfferStatuses_Pending");
            }
        }

        public static string MyShiftOfferStatuses_Rejected {
            get {
                return GetStringByKey("MyShiftOfferStatuses_Rejected");
            }
        }

        public static string MyTimeEntriesIndexView_AddNewTimeEntryButtonText {
            get {
                return GetStringByKey("MyTimeEntriesIndexView_AddNewTimeEntryButtonText");
            }
        }

        public static string MyTimeEntriesIndexView_NoTimeEntriesFound {
            get {
                return GetStringByKey("MyTimeEntriesIndexView_NoTimeEntriesFound");
            }
        }

        public static string MyTimeEntriesIndexView_Title {
            get {
                return GetStringByKey("MyTimeEntriesIndexView_Title");
            }
        }

        public static string MyTimeEntryDetailsView_Title {
            get {
                return GetStringByKey("MyTimeEntryDetailsView_Title");
            }
        }

        public static string NavigationDrawerView_NavigationErrorMessageTitle {
            get {
                return GetStringByKey("NavigationDrawerView_NavigationErrorMessageTitle");
            }
        }

        public static string OldVersionView_ButtonText {
            get {
                return GetStringByKey("OldVersionView_ButtonText");
            }
        }

        public static string OldVersionView_ErrorText {
            get {
                return GetStringByKey("OldVersionView_ErrorText");
            }
        }

        public static string PasswordConfirmationView_PasswordVerificationFailedDialogTitle {
            get {
                return GetStringByKey("PasswordConfirmationView_PasswordVerificationFailedDialogTitle");
            }
        }

        public static string PasswordRequirements_HeadingLabel {
            get {
                return GetStringByKey("PasswordRequirements_HeadingLabel");
            }
        }

        public static string PasswordRequirements_LowercaseRequirement {
            get {
                return GetStringByKey("PasswordRequirements_LowercaseRequirement");
            }
        }

        public static string PasswordRequirements_NameRequirement {
            get {
                return GetStringByKey("PasswordRequirements_NameRequirement");
            }
        }

        public static string PasswordRequirements_NumericRequirement {
            get {
                return GetStringByKey("PasswordRequirements_NumericRequirement");
            }
        }

        public static string PasswordRequirements_PasswordLengthRequirement {
            get {
                return GetStringByKey("PasswordRequirements_PasswordLengthRequirement");
            }
        }

        public static string PasswordRequirements_RepetitionRequirement {
            get {
                return GetStringByKey("PasswordRequirements_RepetitionRequirement");
            }
        }

        public static string PasswordRequirements_UppercaseRequirement {
            get {
                return GetStringByKey("PasswordRequirements_UppercaseRequirement");
            }
        }

        public static string PasswordRequirements_UsernameRequirement {
            get {
                return GetStringByKey("PasswordRequirements_UsernameRequirement");
            }
        }

        public static string PayStatementsIndexView_Title {
            get {
                return GetStringByKey("PayStatementsIndexView_Title");
            }
        }

        public static string PdfFileView_AndroidSavePdfSuccessDialogMessageFormat {
            get {
                return GetStringByKey("PdfFileView_AndroidSavePdfSuccessDialogMessageFormat");
            }
        }

        public static string PdfFileView_iOSSavePdfSuccessDialogMessageFormat {
            get {
                return GetStringByKey("PdfFileView_iOSSavePdfSuccessDialogMessageFormat");
            }
        }

        public static string PdfFileView_PayStubFilenameFormat {
            get {
                return GetStringByKey("PdfFileView_PayStubFilenameFormat");
            }
        }

        public static string PdfFileView_PayStubFolderName {
            get {
                return GetStringByKey("PdfFileView_PayStubFolderName");
            }
        }

        public static string PdfFileView_SavePdfButtonText {
            get {
                return GetStringByKey("PdfFileView_SavePdfButtonText");
            }
        }

        public static string PdfFileView_SavePdfFailedDialogMessage {
            get {
                return GetStringByKey("PdfFileView_SavePdfFailedDialogMessage");
            }
        }

        public static string PdfFileView_SavePdfFailedDialogTitle {
            get {
                return GetStringByKey("PdfFileView_SavePdfFailedDialogTitle");
            }
        }

        public static string PdfFileView_SavePdfSuccessDialogTitle {
            get {
                return GetStringByKey("PdfFileView_SavePdfSuccessDialogTitle");
            }
        }

        public static string PdfFileView_WriteStoragePermissionRequestDialogMessage {
            get {
                return GetStringByKey("PdfFileView_WriteStoragePermissionRequestDialogMessage");
            }
        }

        public static string PdfFileView_WriteStoragePermissionRequestDialogTitle {
            get {
                return GetStringByKey("PdfFileView_WriteStoragePermissionRequestDialogTitle");
            }
        }

        public static string Permission_LocationWhenInUse {
            get {
                return GetStringByKey("Permission_LocationWhenInUse");
            }
        }

        public static string Permission_StorageWrite {
            get {
                return GetStringByKey("Permission_StorageWrite");
            }
        }

        public static string PermissionRequestsView_LocationHeading {
            get {
                return GetStringByKey("PermissionRequestsView_LocationHeading");
            }
        }

        public static string PermissionRequestsView_LocationRationale {
            get {
                return GetStringByKey("PermissionRequestsView_LocationRationale");
            }
        }

        public static string PermissionRequestsView_PromptLabel {
            get {
                return GetStringByKey("PermissionRequestsView_PromptLabel");
            }
        }

        public static string PermissionRequestsView_RationaleHeading {
            get {
                return GetStringByKey("PermissionRequestsView_RationaleHeading");
            }
        }

        public static string PermissionRequestsView_Title {
            get {
                return GetStringByKey("PermissionRequestsView_Title");
            }
        }

        public static string ProfileSettingsView_ClientsFailed {
            get {
                return GetStringByKey("ProfileSettingsView_ClientsFailed");
            }
        }

        public static string ProfileSettingsView_ClientsPickerPlaceholder {
            get {
                return GetStringByKey("ProfileSettingsView_ClientsPickerPlaceholder");
            }
        }

        public static string ProfileSettingsView_DivisionsFailed {
            get {
                return GetStringByKey("ProfileSettingsView_DivisionsFailed");
            }
        }

        public static string ProfileSettingsView_DivisionsPickerPlaceholder {
            get {
                return GetStringByKey("ProfileSettingsView_DivisionsPickerPlaceholder");
            }
        }

        public static string ProfileSettingsView_DomainsFailed {
            get {
                return GetStringByKey("ProfileSettingsView_DomainsFailed");
            }
        }

        public static string ProfileSettingsView_DomainsPickerTitle {
            get {
                return GetStringByKey("ProfileSettingsView_DomainsPickerTitle");
            }
        }

        public static string ProfileSettingsView_SetClientFailed {
            get {
                return GetStringByKey("ProfileSettingsView_SetClientFailed");
            }
        }

        public static string ProfileSettingsView_TapToSelect {
            get {
                return GetStringByKey("ProfileSettingsView_TapToSelect");
            }
        }

        public static string ProfileSettingsView_Title {
            get {
                return GetStringByKey("ProfileSettingsView_Title");
            }
        }

        public static string QrCenterView_Title {
            get {
                return GetStringByKey("QrCenterView_Title");
            }
        }

        public static string RegistrationCodeView_CodeEntryLabel {
            get {
                return GetStringByKey("RegistrationCodeView_CodeEntryLabel");
            }
        }

        public static string RegistrationCodeView_ContinueRegistrationButton {
            get {
                return GetStringByKey("RegistrationCodeView_ContinueRegistrationButton");
            }
        }

        public static string RegistrationCodeView_EmailNotSentDialogTitle {
            get {
                return GetStringByKey("RegistrationCodeView_EmailNotSentDialogTitle");
            }
        }

        public static string RegistrationCodeView_Instructions {
            get {
                return GetStringByKey("RegistrationCodeView_Instructions");
            }
        }

        public static string RegistrationCodeView_ResendCodeButtonText {
            get {
                return GetStringByKey("RegistrationCodeView_ResendCodeButtonText");
            }
        }

        public static string RegistrationCodeView_ResendCodeDialogMessage {
            get {
                return GetStringByKey("RegistrationCodeView_ResendCodeDialogMessage");
            }
        }

        public static string RegistrationCodeView_ResendCodeDialogTitle {
            get {
                return GetStringByKey("RegistrationCodeView_ResendCodeDialogTitle");
            }
        }

        public static string RegistrationCodeView_Subtitle {
            get {
                return GetStringByKey("RegistrationCodeView_Subtitle");
            }
        }

        public static string RegistrationCodeView_Title {
            get {
                return GetStringByKey("RegistrationCodeView_Title");
            }
        }

        public static string RegistrationCodeView_VerificationStatusDialogMessage_ExpiredCode {
            get {
                return GetStringByKey("RegistrationCodeView_VerificationStatusDialogMessage_ExpiredCode");
            }
        }

        public static string RegistrationCodeView_VerificationStatusDialogMessage_InvalidCode {
            get {
                return GetStringByKey("RegistrationCodeView_VerificationStatusDialogMessage_InvalidCode");
            }
        }

        public static string RegistrationCodeView_VerificationStatusDialogMessage_ServerError {
            get {
                return GetStringByKey("RegistrationCodeView_VerificationStatusDialogMessage_ServerError");
            }
        }

        public static string RegistrationCodeView_VerificationStatusDialogMessage_Success {
            get {
                return GetStringByKey("RegistrationCodeView_VerificationStatusDialogMessage_Success");
            }
        }

        public static string RegistrationCodeView_VerificationStatusDialogTitle_ExpiredCode {
            get {
                return GetStringByKey("RegistrationCodeView_VerificationStatusDialogTitle_ExpiredCode");
            }
        }

        public static string RegistrationCodeView_VerificationStatusDialogTitle_InvalidCode {
            get {
                return GetStringByKey("RegistrationCodeView_VerificationStatusDialogTitle_InvalidCode");
            }
        }

        public static string RegistrationConfirmPasswordView_InstructionsText {
            get {
                return GetStringByKey("RegistrationConfirmPasswordView_InstructionsText");
            }
        }

        public static string RegistrationConfirmPasswordView_PasswordEntryLabel {
            get {
                return GetStringByKey("RegistrationConfirmPasswordView_PasswordEntryLabel");
            }
        }

        public static string RegistrationConfirmPasswordView_PasswordEntryPlaceholderText {
            get {
                return GetStringByKey("RegistrationConfirmPasswordView_PasswordEntryPlaceholderText");
            }
        }

        public static string RegistrationConfirmPasswordView_StepProgressLabel {
            get {
                return GetStringByKey("RegistrationConfirmPasswordView_StepProgressLabel");
            }
        }

        public static string RegistrationConfirmPasswordView_Title {
            get {
                return GetStringByKey("RegistrationConfirmPasswordView_Title");
            }
        }

        public static string RegistrationCreatePasswordView_ConfirmPasswordEntryLabel {
            get {
                return GetStringByKey("RegistrationCreatePasswordView_ConfirmPasswordEntryLabel");
            }
        }

        public static string RegistrationCreatePasswordView_ConfirmPasswordEntryPlaceholderText {
            get {
                return GetStringByKey("RegistrationCreatePasswordView_ConfirmPasswordEntryPlaceholderText");
            }
        }

        public static string RegistrationCreatePasswordView_PasswordEntryLabel {
            get {
                return GetStringByKey("RegistrationCreatePasswordView_PasswordEntryLabel");
            }
        }

        public static string RegistrationCreatePasswordView_PasswordEntryPlaceholderText {
            get {
                return GetStringByKey("RegistrationCreatePasswordView_PasswordEntryPlaceholderText");
            }
        }

        public static string RegistrationCreatePasswordView_StepProgressLabel {
            get {
                return GetStringByKey("RegistrationCreatePasswordView_StepProgressLabel");
            }
        }

        public static string RegistrationCreatePasswordView_Title {
            get {
                return GetStringByKey("RegistrationCreatePasswordView_Title");
            }
        }

        public static string RegistrationCreateSecurityQuestionView_AnswerLabelText {
            get {
                return GetStringByKey("RegistrationCreateSecurityQuestionView_AnswerLabelText");
            }
        }

        public static string RegistrationCreateSecurityQuestionView_AnswerPlaceholderText {
            get {
                return GetStringByKey("RegistrationCreateSecurityQuestionView_AnswerPlaceholderText");
            }
        }

        public static string RegistrationCreateSecurityQuestionView_SecurityQuestionDropdownLabelText {
            get {
                return GetStringByKey("RegistrationCreateSecurityQuestionView_SecurityQuestionDropdownLabelText");
            }
        }

        public static string RegistrationCreateSecurityQuestionView_SecurityQuestionDropdownPlaceholderText {
            get {
                return GetStringByKey("RegistrationCreateSecurityQuestionView_SecurityQuestionDropdownPlaceholderText");
            }
        }

        public static string RegistrationCreateSecurityQuestionView_StepProgressLabel {
            get {
                return GetStringByKey("RegistrationCreateSecurityQuestionView_StepProgressLabel");
            }
        }

        public static string RegistrationCreateSecurityQuestionView_Title {
            get {
                return GetStringByKey("RegistrationCreateSecurityQuestionView_Title");
            }
        }

        public static string RegistrationFinalizeView_ExistingUserFailedNextStepsText {
            get {
                return GetStringByKey("RegistrationFinalizeView_ExistingUserFailedNextStepsText");
            }
        }

        public static string RegistrationFinalizeView_ExistingUserSuccessNextStepsText {
            get {
                return GetStringByKey("RegistrationFinalizeView_ExistingUserSuccessNextStepsText");
            }
        }

        public static string RegistrationFinalizeView_FailedMessageText {
            get {
                return GetStringByKey("RegistrationFinalizeView_FailedMessageText");
            }
        }

        public static string RegistrationFinalizeView_FinalizingRegistrationText {
            get {
                return GetStringByKey("RegistrationFinalizeView_FinalizingRegistrationText");
            }
        }

        public static string RegistrationFinalizeView_NewUserFailedNextStepsText {
            get {
                return GetStringByKey("RegistrationFinalizeView_NewUserFailedNextStepsText");
            }
        }

        public static string RegistrationFinalizeView_NewUserSuccessNextStepsText {
            get {
                return GetStringByKey("RegistrationFinalizeView_NewUserSuccessNextStepsText");
            }
        }

        public static string RegistrationFinalizeView_RegistrationFailedTitle {
            get {
                return GetStringByKey("RegistrationFinalizeView_RegistrationFailedTitle");
            }
        }

        public static string RegistrationFinalizeView_SuccessConfirmationText {
            get {
                return GetStringByKey("RegistrationFinalizeView_SuccessConfirmationText");
            }
        }

        public static string RegistrationFinalizeView_Title {
            get {
                return GetStringByKey("RegistrationFinalizeView_Title");
            }
        }

        public static string RegistrationStepsView_CreateAccountStepLabel {
            get {
                return GetStringByKey("RegistrationStepsView_CreateAccountStepLabel");
            }
        }

        public static string RegistrationStepsView_NextButtonText {
            get {
                return GetStringByKey("RegistrationStepsView_NextButtonText");
            }
        }

        public static string RegistrationStepsView_StepsOverviewText {
            get {
                return GetStringByKey("RegistrationStepsView_StepsOverviewText");
            }
        }

        public static string RegistrationStepsView_Title {
            get {
                return GetStringByKey("RegistrationStepsView_Title");
            }
        }

        public static string RegistrationStepsView_VerifyStepLabel {
            get {
                return GetStringByKey("RegistrationStepsView_VerifyStepLabel");
            }
        }

        public static string RegistrationStepsView_WelcomeText {
            get {
                return GetStringByKey("RegistrationStepsView_WelcomeText");
            }
        }

        public static string RegistrationTermsAndConditionsView_AcceptanceCheckboxLabelText {
            get {
                return GetStringByKey("RegistrationTermsAndConditionsView_AcceptanceCheckboxLabelText");
            }
        }

        public static string RegistrationTermsAndConditionsView_InstructionsText {
            get {
                return GetStringByKey("RegistrationTermsAndConditionsView_InstructionsText");
            }
        }

        public static string RegistrationTermsAndConditionsView_StepProgressLabel {
            get {
                return GetStringByKey("RegistrationTermsAndConditionsView_StepProgressLabel");
            }
        }

        public static string RegistrationTermsAndConditionsView_Title {
            get {
                return GetStringByKey("RegistrationTermsAndConditionsView_Title");
            }
        }

        public static string RegistrationVerificationView_EmailEntryLabel {
            get {
                return GetStringByKey("RegistrationVerificationView_EmailEntryLabel");
            }
        }

        public static string RegistrationVerificationView_EmailEntryPlaceholderLabel {
            get {
                return GetStringByKey("RegistrationVerificationView_EmailEntryPlaceholderLabel");
            }
        }

        public static string RegistrationVerificationView_EmailNotFoundEntryLabel {
            get {
                return GetStringByKey("RegistrationVerificationView_EmailNotFoundEntryLabel");
            }
        }

        public static string RegistrationVerificationView_EmailNotFoundErrorText {
            get {
                return GetStringByKey("RegistrationVerificationView_EmailNotFoundErrorText");
            }
        }

        public static string RegistrationVerificationView_InstructionsText {
            get {
                return GetStringByKey("RegistrationVerificationView_InstructionsText");
            }
        }

        public static string RegistrationVerificationView_MultipleClientSelectionDialogTitle {
            get {
                return GetStringByKey("RegistrationVerificationView_MultipleClientSelectionDialogTitle");
            }
        }

        public static string RegistrationVerificationView_SingleClientSelectionDialogTitle {
            get {
                return GetStringByKey("RegistrationVerificationView_SingleClientSelectionDialogTitle");
            }
        }

        public static string RegistrationVerificationView_Subtitle {
            get {
                return GetStringByKey("RegistrationVerificationView_Subtitle");
            }
        }

        public static string RegistrationVerificationView_Title {
            get {
                return GetStringByKey("RegistrationVerificationView_Title");
            }
        }

        public static string ResetPasswordView_EnterNewPasswordSubtitleText {
            get {
                return GetStringByKey("ResetPasswordView_EnterNewPasswordSubtitleText");
            }
        }

        public static string ResetPasswordView_FailedDialogTitle {
            get {
                return GetStringByKey("ResetPasswordView_FailedDialogTitle");
            }
        }

        public static string ResetPasswordView_NewPassword1EntryLabelText {
            get {
                return GetStringByKey("ResetPasswordView_NewPassword1EntryLabelText");
            }
        }

        public static string ResetPasswordView_NewPassword2EntryLabelText {
            get {
                return GetStringByKey("ResetPasswordView_NewPassword2EntryLabelText");
            }
        }

        public static string ResetPasswordView_NewPasswordDoesNotMeetRequirementsDialogMessage {
            get {
                return GetStringByKey("ResetPasswordView_NewPasswordDoesNotMeetRequirementsDialogMessage");
            }
        }

        public static string ResetPasswordView_OldPasswordEntryLabelText {
            get {
                return GetStringByKey("ResetPasswordView_OldPasswordEntryLabelText");
            }
        }

        public static string ResetPasswordView_OldPasswordIncorrectDialogMessage {
            get {
                return GetStringByKey("ResetPasswordView_OldPasswordIncorrectDialogMessage");
            }
        }

        public static string ResetPasswordView_ResetPasswordButtonText {
            get {
                return GetStringByKey("ResetPasswordView_ResetPasswordButtonText");
            }
        }

        public static string ResetPasswordView_SuccessDialogMessage {
            get {
                return GetStringByKey("ResetPasswordView_SuccessDialogMessage");
            }
        }

        public static string ResetPasswordView_SuccessDialogTitle {
            get {
                return GetStringByKey("ResetPasswordView_SuccessDialogTitle");
            }
        }

        public static string ResetPasswordView_Title {
            get {
                return GetStringByKey("ResetPasswordView_Title");
            }
        }

        public static string ResetPasswordView_UnknownErrorDialogMessage {
            get {
                return GetStringByKey("ResetPasswordView_UnknownErrorDialogMessage");
            }
        }

        public static string SchedulePunchResponse_Message_AlreadyInRelief {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_AlreadyInRelief");
            }
        }

        public static string SchedulePunchResponse_Message_ClockedOut {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_ClockedOut");
            }
        }

        public static string SchedulePunchResponse_Message_DefaultDate {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_DefaultDate");
            }
        }

        public static string SchedulePunchResponse_Message_DeviceLocationNotProvided {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_DeviceLocationNotProvided");
            }
        }

        public static string SchedulePunchResponse_Message_Early {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_Early");
            }
        }

        public static string SchedulePunchResponse_Message_EmployeeNotFound {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_EmployeeNotFound");
            }
        }

        public static string SchedulePunchResponse_Message_GeneralFailure {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_GeneralFailure");
            }
        }

        public static string SchedulePunchResponse_Message_GeofencingNotConfigured {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_GeofencingNotConfigured");
            }
        }

        public static string SchedulePunchResponse_Message_InvalidBusinessUnit {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_InvalidBusinessUnit");
            }
        }

        public static string SchedulePunchResponse_Message_InvalidCheckType {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_InvalidCheckType");
            }
        }

        public static string SchedulePunchResponse_Message_InvalidFormat {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_InvalidFormat");
            }
        }

        public static string SchedulePunchResponse_Message_InvalidPin {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_InvalidPin");
            }
        }

        public static string SchedulePunchResponse_Message_InvalidPosition {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_InvalidPosition");
            }
        }

        public static string SchedulePunchResponse_Message_InvalidPunch {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_InvalidPunch");
            }
        }

        public static string SchedulePunchResponse_Message_InvalidWorkCode {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_InvalidWorkCode");
            }
        }

        public static string SchedulePunchResponse_Message_Late {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_Late");
            }
        }

        public static string SchedulePunchResponse_Message_LogNotFound {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_LogNotFound");
            }
        }

        public static string SchedulePunchResponse_Message_MobileSelfServicePunchActionNotAllowed {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_MobileSelfServicePunchActionNotAllowed");
            }
        }

        public static string SchedulePunchResponse_Message_NoBreak {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NoBreak");
            }
        }

        public static string SchedulePunchResponse_Message_NoMeal {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NoMeal");
            }
        }

        public static string SchedulePunchResponse_Message_NoPosition {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NoPosition");
            }
        }

        public static string SchedulePunchResponse_Message_NoRelief {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NoRelief");
            }
        }

        public static string SchedulePunchResponse_Message_NoReliefFound {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NoReliefFound");
            }
        }

        public static string SchedulePunchResponse_Message_NoScheduleFound {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NoScheduleFound");
            }
        }

        public static string SchedulePunchResponse_Message_NotMealedIn {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NotMealedIn");
            }
        }

        public static string SchedulePunchResponse_Message_NoWorkCode {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NoWorkCode");
            }
        }

        public static string SchedulePunchResponse_Message_NoWorksite {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_NoWorksite");
            }
        }

        public static string SchedulePunchResponse_Message_OnTime {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_OnTime");
            }
        }

        public static string SchedulePunchResponse_Message_OutsideGeofencingRadius {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_OutsideGeofencingRadius");
            }
        }

        public static string SchedulePunchResponse_Message_PunchAlreadyExists {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_PunchAlreadyExists");
            }
        }

        public static string SchedulePunchResponse_Message_ReliefRequired {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_ReliefRequired");
            }
        }

        public static string SchedulePunchResponse_Message_TooEarly {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_TooEarly");
            }
        }

        public static string SchedulePunchResponse_Message_TooLate {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_TooLate");
            }
        }

        public static string SchedulePunchResponse_Message_ValidationFailure {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_ValidationFailure");
            }
        }

        public static string SchedulePunchResponse_Message_WorksiteLocationNotProvided {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_WorksiteLocationNotProvided");
            }
        }

        public static string SchedulePunchResponse_Message_WrongSchedulingOption {
            get {
                return GetStringByKey("SchedulePunchResponse_Message_WrongSchedulingOption");
            }
        }

        public static string SchedulePunchResponse_Title_PunchActionFailed {
            get {
                return GetStringByKey("SchedulePunchResponse_Title_PunchActionFailed");
            }
        }

        public static string SchedulePunchResponse_Title_PunchActionSuccessful {
            get {
                return GetStringByKey("SchedulePunchResponse_Title_PunchActionSuccessful");
            }
        }

        public static string SelfEnrollBiometricsView_Title {
            get {
                return GetStringByKey("SelfEnrollBiometricsView_Title");
            }
        }

        public static string ShiftOfferDetailsView_Title {
            get {
                return GetStringByKey("ShiftOfferDetailsView_Title");
            }
        }

        public static string SignOutView_SigningOutStatus {
            get {
                return GetStringByKey("SignOutView_SigningOutStatus");
            }
        }

        public static string SignOutView_SignOutFailed {
            get {
                return GetStringByKey("SignOutView_SignOutFailed");
            }
        }

        public static string SubmitIssueView_UserMessagePlaceholderText {
            get {
                return GetStringByKey("SubmitIssueView_UserMessagePlaceholderText");
            }
        }

        public static string Tlm_AddNewBreakButtonText {
            get {
                return GetStringByKey("Tlm_AddNewBreakButtonText");
            }
        }

        public static string Tlm_AddressTitleLabel {
            get {
                return GetStringByKey("Tlm_AddressTitleLabel");
            }
        }

        public static string Tlm_BreakEndPunchAction {
            get {
                return GetStringByKey("Tlm_BreakEndPunchAction");
            }
        }

        public static string Tlm_BreakStartPunchAction {
            get {
                return GetStringByKey("Tlm_BreakStartPunchAction");
            }
        }

        public static string Tlm_CancelShiftRemovalRequestButtonText {
            get {
                return GetStringByKey("Tlm_CancelShiftRemovalRequestButtonText");
            }
        }

        public static string Tlm_CancelShiftRemovalRequestConfirmationMessageText {
            get {
                return GetStringByKey("Tlm_CancelShiftRemovalRequestConfirmationMessageText");
            }
        }

        public static string Tlm_ConfirmCancelShiftRemovalRequestMessageText {
            get {
                return GetStringByKey("Tlm_ConfirmCancelShiftRemovalRequestMessageText");
            }
        }

        public static string Tlm_ConfirmCreateShiftRemovalRequestMessageText {
            get {
                return GetStringByKey("Tlm_ConfirmCreateShiftRemovalRequestMessageText");
            }
        }

        public static string Tlm_CreatedShiftRemovalRequestDetailsMessage {
            get {
                return GetStringByKey("Tlm_CreatedShiftRemovalRequestDetailsMessage");
            }
        }

        public static string Tlm_CreateShiftRemovalRequestButtonText {
            get {
                return GetStringByKey("Tlm_CreateShiftRemovalRequestButtonText");
            }
        }

        public static string Tlm_DateTitleLabel {
            get {
                return GetStringByKey("Tlm_DateTitleLabel");
            }
        }

        public static string Tlm_EndBreakButtonText {
            get {
                return GetStringByKey("Tlm_EndBreakButtonText");
            }
        }

        public static string Tlm_EndMealButtonText {
            get {
                return GetStringByKey("Tlm_EndMealButtonText");
            }
        }

        public static string Tlm_EndShiftButtonText {
            get {
                return GetStringByKey("Tlm_EndShiftButtonText");
            }
        }

        public static string Tlm_GpsError {
            get {
                return GetStringByKey("Tlm_GpsError");
            }
        }

        public static string Tlm_GpsNotEnabledErrorMessage {
            get {
                return GetStringByKey("Tlm_GpsNotEnabledErrorMessage");
            }
        }

        public static string Tlm_GpsNotSupportedErrorMessage {
            get {
                return GetStringByKey("Tlm_GpsNotSupportedErrorMessage");
            }
        }

        public static string Tlm_GpsUnknownErrorMessage {
            get {
                return GetStringByKey("Tlm_GpsUnknownErrorMessage");
            }
        }

        public static string Tlm_InTimestampHeadingText {
            get {
                return GetStringByKey("Tlm_InTimestampHeadingText");
            }
        }

        public static string Tlm_LocationNullDialogMessage {
            get {
                return GetStringByKey("Tlm_LocationNullDialogMessage");
            }
        }

        public static string Tlm_MealEndPunchAction {
            get {
                return GetStringByKey("Tlm_MealEndPunchAction");
            }
        }

        public static string Tlm_MealStartPunchAction {
            get {
                return GetStringByKey("Tlm_MealStartPunchAction");
            }
        }

        public static string Tlm_OutTimestampHeadingText {
            get {
                return GetStringByKey("Tlm_OutTimestampHeadingText");
            }
        }

        public static string Tlm_PendingBreakEndDatePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingBreakEndDatePromptTitle");
            }
        }

        public static string Tlm_PendingBreakEndRequiredMessage {
            get {
                return GetStringByKey("Tlm_PendingBreakEndRequiredMessage");
            }
        }

        public static string Tlm_PendingBreakEndTimePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingBreakEndTimePromptTitle");
            }
        }

        public static string Tlm_PendingBreakStartDatePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingBreakStartDatePromptTitle");
            }
        }

        public static string Tlm_PendingBreakStartRequiredMessage {
            get {
                return GetStringByKey("Tlm_PendingBreakStartRequiredMessage");
            }
        }

        public static string Tlm_PendingBreakStartTimePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingBreakStartTimePromptTitle");
            }
        }

        public static string Tlm_PendingMealEndDatePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingMealEndDatePromptTitle");
            }
        }

        public static string Tlm_PendingMealEndRequiredMessage {
            get {
                return GetStringByKey("Tlm_PendingMealEndRequiredMessage");
            }
        }

        public static string Tlm_PendingMealEndTimePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingMealEndTimePromptTitle");
            }
        }

        public static string Tlm_PendingMealStartDatePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingMealStartDatePromptTitle");
            }
        }

        public static string Tlm_PendingMealStartRequiredMessage {
            get {
                return GetStringByKey("Tlm_PendingMealStartRequiredMessage");
            }
        }

        public static string Tlm_PendingMealStartTimePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingMealStartTimePromptTitle");
            }
        }

        public static string Tlm_PendingPunchInDatePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingPunchInDatePromptTitle");
            }
        }

        public static string Tlm_PendingPunchInRequiredMessage {
            get {
                return GetStringByKey("Tlm_PendingPunchInRequiredMessage");
            }
        }

        public static string Tlm_PendingPunchInTimePromptTitle {
            get {
                return GetStringByKey("Tlm_PendingPunchInTimePromptTitle");
            }
        }

        public static string Tlm_PositionTitleLabel {
            get {
                return GetStringByKey("Tlm_PositionTitleLabel");
            }
        }

        public static string Tlm_PunchInPunchAction {
            get {
                return GetStringByKey("Tlm_PunchInPunchAction");
            }
        }

        public static string Tlm_PunchOutPunchAction {
            get {
                return GetStringByKey("Tlm_PunchOutPunchAction");
            }
        }

        public static string Tlm_ShiftRemovalRequestConfirmationMessageText {
            get {
                return GetStringByKey("Tlm_ShiftRemovalRequestConfirmationMessageText");
            }
        }

        public static string Tlm_StartBreakButtonText {
            get {
                return GetStringByKey("Tlm_StartBreakButtonText");
            }
        }

        public static string Tlm_StartMealButtonText {
            get {
                return GetStringByKey("Tlm_StartMealButtonText");
            }
        }

        public static string Tlm_StartShiftButtonText {
            get {
                return GetStringByKey("Tlm_StartShiftButtonText");
            }
        }

        public static string Tlm_TimeTitleLabel {
            get {
                return GetStringByKey("Tlm_TimeTitleLabel");
            }
        }

        public static string Tlm_WorksiteTitleLabel {
            get {
                return GetStringByKey("Tlm_WorksiteTitleLabel");
            }
        }

        public static string UserRegistrationVerificationStatus_ServerErrorFormat {
            get {
                return GetStringByKey("UserRegistrationVerificationStatus_ServerErrorFormat");
            }
        }

        public static string UserRegistrationVerificationStatus_UserAlreadyRegisteredDialogMessage {
            get {
                return GetStringByKey("UserRegistrationVerificationStatus_UserAlreadyRegisteredDialogMessage");
            }
        }

        public static string UserRegistrationVerificationStatus_UserAlreadyRegisteredDialogTitle {
            get {
                return GetStringByKey("UserRegistrationVerificationStatus_UserAlreadyRegisteredDialogTitle");
            }
        }
    }
}
