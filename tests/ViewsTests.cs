/*
 * Checks that every navigation key EssIocRegistrar maps produces a page of its mapped type whose
 * BindingContext is the view model the key names. The private key-to-page map is read by
 * reflection, and Xamarin.Forms is started on a dedicated UI thread. On that thread the test
 * resets the IoC container, creates the app, registers do-nothing proxies for the platform
 * services and runs the bootstrapper's private dependency setup. It then builds each page through
 * IViewInstantiator, passing the parameter from ParameterByKey.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Lorvavan.Common.Mobile.Models.ApiParameters;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.IO;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Ui;
using Lorvavan.Mobile.Ess;
using Lorvavan.Mobile.Ess.Initialization;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Lorvavan.Tests
{
    public class ViewsTests
    {
        /// <summary>
        /// Every call on the proxy returns a default: a new zero value for value-type results
        /// (false for bool, 0 for int) and null for reference types and void.
        /// </summary>
        public class Inert : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }

        // The parameter each navigation key's callers pass (NavigateTo / ShowPopup); other keys get none.
        static readonly Dictionary<string, object> ParameterByKey = new Dictionary<string, object>
        {
            { "ActivationLoginViewModel", new ActivationLoginViewModelParameters { UseAutomaticLogin = true } },
            { "LoginCredentialsViewModel", new LoginCredentialsViewModelParameters { UseAutomaticLogin = true } },
            { "LoginTokenViewModel", new LoginTokenViewModelParameters() },
            { "ErrorViewModel", ApiConnectionState.ApiDown },
            { "InitialViewModel", AppLifecycleEvent.Startup },
            { "ResetPasswordViewModel", "employee@lorvavan.test" },
            { "ForgotPasswordRequestConfirmationViewModel", "employee@lorvavan.test" },
            { "ForgotPasswordSecurityQuestionViewModel", Guid.NewGuid() },
            { "ForgotPasswordNewPasswordViewModel", Guid.NewGuid() },
            { "MyNotificationsIndexViewModel", Guid.NewGuid() },
            { "MyNotificationDetailsViewModel", Guid.NewGuid() },
            { "MyPayStatementDetailsViewModel", Guid.NewGuid() },
            { "MyTimeEntryDetailsViewModel", Guid.NewGuid() },
            { "MyScheduleDetailsViewModel", Guid.NewGuid() },
            { "MyShiftOfferDetailsViewModel", Guid.NewGuid() },
            { "AdminShiftOfferDetailsViewModel", Guid.NewGuid() },
            { "PdfFileViewModel", new PdfFileViewModelParameters { CheckDate = DateTime.Today } },
            { "SubmitIssueViewModel", new LogFileUploadParameters() },
        };

        [Fact]
        public void EveryNavigationKeyCreatesItsPageBoundToItsViewModel()
        {
            // A fresh, uniquely named temp folder keeps this run's files apart from other runs.
            DeviceStandIn.Folder = Path.Combine(Path.GetTempPath(), "lorvavan-tests-" + Guid.NewGuid().ToString("N"));
            var ui = Forms.InitWithDedicatedUiThread();
            // The method is non-public and static, so it is invoked with no target and no
            // arguments. If it is renamed, GetMethod returns null and the call throws.
            var navigationTypes = (IDictionary<string, Type>)typeof(EssIocRegistrar)
                .GetMethod("GetNavigationTypes", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            // Creating the app, registering services and building the pages all happen on the
            // Forms UI thread.
            ui.Invoke(() =>
            {
                // Resetting first drops any registrations left by earlier code before this test
                // adds its own.
                IocAdapter.ResetIocContainer();
                var app = new EssApp();
                try
                {
                    // The phone's own services (008's AndroidEssIocRegistrar) do nothing here.
                    IocAdapter.SafeRegister(DispatchProxy.Create<IFolderRetriever, Inert>());
                    IocAdapter.SafeRegister(DispatchProxy.Create<IFileHelper, Inert>());
                    IocAdapter.SafeRegister(DispatchProxy.Create<IKeyboardDismisser, Inert>());
                    IocAdapter.SafeRegister(DispatchProxy.Create<ILogWriter, Inert>());
                    IocAdapter.SafeRegister(DispatchProxy.Create<IOperatingSystemVersionRetriever, Inert>());
                    IocAdapter.SafeRegister(DispatchProxy.Create<IProcessKiller, Inert>());
                    IocAdapter.SafeRegister(DispatchProxy.Create<ISimulatorDetector, Inert>());
                    IocAdapter.SafeRegister(DispatchProxy.Create<IStatusBarColorChanger, Inert>());
                    // The proxies are registered before this non-public setup runs, so they are
                    // already in the container when it resolves services.
                    typeof(RuntimeEssBootstrapper).GetMethod("InitializeDependencyInjection", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                    var viewInstantiator = IocAdapter.Get<IViewInstantiator>();
                    foreach (var (key, pageType) in navigationTypes)
                    {
                        // Keys missing from the table leave parameter null, and the page is built
                        // without one.
                        ParameterByKey.TryGetValue(key, out var parameter);
                        var page = viewInstantiator.InitializeView<VisualElement>(pageType, parameter);
                        Assert.IsType(pageType, page);
                        // Only the simple type name is compared, so each key must equal its view
                        // model's class name. The message names the actual type, or null.
                        Assert.True(page.BindingContext?.GetType().Name == key, $"{pageType.Name}'s BindingContext is {page.BindingContext?.GetType().Name ?? "null"}, not {key}");
                    }
                }
                finally
                {
                    // Clearing the current Application and the container keeps this test's app and
                    // registrations away from later code, even when an assertion fails.
                    Application.ClearCurrent();
                    IocAdapter.ResetIocContainer();
                }
            });
        }
    }
}
