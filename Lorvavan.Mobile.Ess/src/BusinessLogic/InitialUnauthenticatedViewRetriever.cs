/*
 * Chooses the view for a user who is not authenticated, or returns null when the server reports
 * the session is already logged in. The checks run in order: a forgot-password security question
 * request, activation, a pending unauthenticated request, the server login check, and then token
 * login or credential login. Along the way it starts a notification token update and refreshes the
 * SSO status. The useAutomaticLogin flag only passes through to the activation and login view
 * parameters.
 */
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.Notifications;
using Lorvavan.Mobile.Ess.ViewModelParameters;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class InitialUnauthenticatedViewRetriever : IInitialUnauthenticatedViewRetriever
	{
		private readonly IActivationStateBusinessLogic activationStateBusinessLogic;
		private readonly IAsyncLorvavanPreferencesService<Models.Preferences.LorvavanToken> tokenPreferencesService;
		private readonly IAuthenticationApiService authenticationApiService;
		private readonly IClientSsoStatusUpdater clientSsoStatusUpdater;
		private readonly ILogger logger;
		private readonly INavigationRequestRepository navigationRequestRepository;
		private readonly INotificationTokenUpdater notificationTokenUpdater;

		public InitialUnauthenticatedViewRetriever(IActivationStateBusinessLogic asbl,
			IAsyncLorvavanPreferencesService<Models.Preferences.LorvavanToken> tps,
			IAuthenticationApiService aas, IClientSsoStatusUpdater cssu, ILogger l,
			INavigationRequestRepository nrr, INotificationTokenUpdater ntu)
		{
			activationStateBusinessLogic = asbl;
			tokenPreferencesService = tps;
			authenticationApiService = aas;
			clientSsoStatusUpdater = cssu;
			logger = l;
			navigationRequestRepository = nrr;
			notificationTokenUpdater = ntu;
		}

		/// <summary>
		/// The parameterless overload never requests automatic login.
		/// </summary>
		public Task<NavigationRequest> GetInitialViewAsync()
		{
			return GetInitialViewAsync(false);
		}

		public async Task<NavigationRequest> GetInitialViewAsync(bool useAutomaticLogin)
		{
			logger.LogTrace($"{nameof(useAutomaticLogin)}: {useAutomaticLogin}");

			NavigationRequest forgotPasswordNavigationRequest =
				navigationRequestRepository.GetSingleUseNavigationRequest("ForgotPasswordSecurityQuestion");

			// Only a request that targets the security question view is returned here. A request
			// stored under this key for any other page key is ignored, and the method carries on.
			if (forgotPasswordNavigationRequest is not null && 
			    forgotPasswordNavigationRequest.PageKey == "ForgotPasswordSecurityQuestionViewModel")
				return forgotPasswordNavigationRequest;

			bool isActivated = activationStateBusinessLogic.CheckIsAppActivated();

			// An app that is not activated goes straight to activation login, so the notification
			// update, pending request and server checks do not run for it.
			if (!isActivated)
				return new NavigationRequest("ActivationLoginViewModel", new ActivationLoginViewModelParameters
				{
					UseAutomaticLogin = useAutomaticLogin
				});

			// The returned task is not awaited, so choosing the view does not wait for the token
			// update to finish.
			notificationTokenUpdater.UpdateNotificationTokenAsync();

			NavigationRequest pendingUnauthenticatedNavigationRequest =
				navigationRequestRepository.GetSingleUseNavigationRequest("PendingUnauthenticatedNavigationRequest");

			if (pendingUnauthenticatedNavigationRequest is not null) return pendingUnauthenticatedNavigationRequest;
			
			Lorvavan.Common.Api.Transport.Responses.CommonResponse<bool> isLoggedInResponse =
				await authenticationApiService.IsLoggedInAsync();

			// Null is returned only for a successful call whose payload is true. A failed call
			// falls through to the login views, the same as a logged-out response.
			if (isLoggedInResponse.IsSuccess() && isLoggedInResponse.Payload) return null;

			// The SSO flag is refreshed and awaited before a login view is picked, so that view
			// reads a current value.
			await clientSsoStatusUpdater.UpdateSsoStatusAsync();

			Models.Preferences.LorvavanToken token = await tokenPreferencesService.GetAsync();
			// A stored token counts only if its string is non-empty. For example, a token object
			// holding "" leads to credential login.
			bool hasToken = token is not null && !string.IsNullOrEmpty(token.Token);

			if (hasToken)
				return new NavigationRequest("LoginTokenViewModel", new LoginTokenViewModelParameters
				{
					UseAutomaticLogin = useAutomaticLogin
				});

			return new NavigationRequest("LoginCredentialsViewModel", new LoginCredentialsViewModelParameters
			{
				UseAutomaticLogin = useAutomaticLogin
			});
		}
	}
}
