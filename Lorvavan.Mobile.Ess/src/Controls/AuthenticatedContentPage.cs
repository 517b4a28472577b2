/*
 * Base class for pages that need a signed-in session. Construction passes a private per-page token
 * to EssClientAppSession.Lock and then LoginSession.Lock, and throws if either call returns a
 * value. Dispose, or the finalizer, passes the same token to both Unlock calls. Subclasses also
 * get a client app view model, fetched on first use.
 */
using Lorvavan.Mobile.Ess.Services.EssAppViewModelService;
using Lorvavan.Mobile.Models;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.Pages;
using Lorvavan.Mobile.Ess.Services.EssAppService;
using Lorvavan.Mobile.Ess.Services.LoginSessionService;
using Lorvavan.Mobile.Ess.Tools;
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using Lorvavan.Mobile.ViewModels;
using Lorvavan.Common.Mobile.Models;
using Lorvavan.Mobile.Ess.Services.FrontendConfigurationService;
using System.Runtime.CompilerServices;
using Lorvavan.Mobile.Services.ConnectionService;
using Lorvavan.Mobile.Ess.Database.Tables;

namespace Lorvavan.Mobile.Ess.Controls {
    /// <summary>
    /// This page is used for pages that are only available once signed in.
    /// It maintains the lock tokens for login sessions...
    /// </summary>
    public abstract class AuthenticatedContentPage : LockableContentPage, IDisposable {

        #region Constructor

        /// <summary>
        /// One token per page instance, identifying this page to both Lock and Unlock, so the same
        /// object must reach each call.
        /// </summary>
        object lockObject = new object();
        public AuthenticatedContentPage() {
            consumeLockObject(EssClientAppSession.Lock(lockObject));
            consumeLockObject(LoginSession.Lock(lockObject));
        }

        /// <summary>
        /// A non-null result from the first Lock throws before the second Lock runs, so
        /// construction fails partway.
        /// </summary>
        void consumeLockObject(object obj){
            if(obj != null){
                throw new Exception("This shouldn't happen");
            }
        }

        /// <summary>
        /// Runs Dispose during garbage collection, so the locks are released even if no caller
        /// disposes the page.
        /// </summary>
        ~AuthenticatedContentPage(){
            Dispose();
        }

        public void Dispose(){
            EssClientAppSession.Unlock(lockObject);
            LoginSession.Unlock(lockObject);
        }

        #endregion

        #region Variables

        private EssClientAppViewModel _viewModel;
        /// <summary>
        /// Asks EssClientAppViewModelManager only on first access, then returns the cached
        /// instance.
        /// </summary>
        public EssClientAppViewModel ClientAppViewModel => _viewModel ?? (_viewModel = EssClientAppViewModelManager.Get());

        #endregion
    }
}
