/*
 * Tests of the app's library pieces: asynchronous commands and the buttons bound to them, plain
 * and secure preferences, password masking in logged URLs, the location capability check and the
 * page instantiator. The preference tests first call NewDevice so that each one stores its values
 * in a new empty device folder. The location test changes the process-wide set of granted
 * permissions and empties it again before it ends.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Location;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Ui;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Lorvavan.Tests
{
    public class BclTests
    {
        /// <summary>
        /// Each call makes a new folder name from a new Guid, so no keys written by an earlier test
        /// can be read back.
        /// </summary>
        static void NewDevice() =>
            DeviceStandIn.Folder = Path.Combine(Path.GetTempPath(), "lorvavan-tests-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public async Task AsyncCommandRunsOnlyWhenItCanAndItsButtonFollowsRaiseCanExecuteChanged()
        {
            var allowed = false;
            var runs = 0;
            var command = new AsyncCommand(() => { runs++; return Task.CompletedTask; }, () => allowed);
            var button = new Button { Command = command };

            // While canExecute is false, ExecuteAsync and Execute both skip the action, and the
            // bound button shows as disabled.
            await command.ExecuteAsync();
            command.Execute(null);
            Assert.Equal(0, runs);
            Assert.False(button.IsEnabled);

            allowed = true;
            // A forced collection here means the next assertions also check that the button still
            // hears RaiseCanExecuteChanged after a garbage collection.
            GC.Collect();
            command.RaiseCanExecuteChanged();
            Assert.True(button.IsEnabled);
            await command.ExecuteAsync();
            Assert.Equal(1, runs);
        }

        [Fact]
        public async Task AsyncCommandWithoutMultipleExecutionsIsDisabledWhileRunning()
        {
            var release = new TaskCompletionSource<bool>();
            // The action returns release.Task, so the execution stays running until the test
            // completes that task.
            var command = new AsyncCommand<Guid>(_ => release.Task, allowsMultipleExecutions: false);

            // Not awaited yet, so the command is still running when the assertions below are
            // checked.
            var running = command.ExecuteAsync(Guid.NewGuid());
            Assert.True(command.IsExecuting);
            // With multiple executions off, CanExecute is false for any parameter while a run is
            // in progress.
            Assert.False(command.CanExecute(Guid.Empty));

            release.SetResult(true);
            await running;
            Assert.True(command.CanExecute(Guid.Empty));
        }

        [Fact]
        public void PreferencesRoundTripOnTheDeviceAndMissingKeysGiveTheDefault()
        {
            NewDevice();
            var user = Guid.NewGuid();
            new PreferencesWriter().SetKey("User", "UsersGlobalId", user);

            Assert.Equal(user, new PreferencesReader().GetKeyValueOrDefault<Guid>("User", "UsersGlobalId"));
            // A missing key of a value type gives that type's default, here Guid.Empty.
            Assert.Equal(Guid.Empty, new PreferencesReader().GetKeyValueOrDefault<Guid>("User", "ClientsGlobalId"));
            // A missing string key gives an empty string, not null.
            Assert.Equal("", new PreferencesReader().GetKeyValueOrDefault<string>("Hostname"));
        }

        [Fact]
        public async Task SecurePreferencesGiveNullForAMissingKey()
        {
            NewDevice();
            var reader = new SecurePreferencesReader();
            // Unlike the plain reader, the secure reader gives null for a missing key.
            Assert.Null(await reader.GetKeyAsync("Token"));
            Assert.False(await reader.ContainsKeyAsync("User", "Pin"));

            await new SecurePreferencesWriter().SetKeyAsync("User", "Pin", "1234");
            Assert.Equal("1234", await reader.GetKeyAsync("User", "Pin"));
            // ClearKey returns true here because the key existed.
            Assert.True(new SecurePreferencesWriter().ClearKey("User", "Pin"));
            Assert.False(await reader.ContainsKeyAsync("User", "Pin"));
        }

        [Fact]
        public void PasswordObfuscatorHidesThePasswordInALoggedUrl()
        {
            var logged = new PasswordObfuscator().ObfuscatePassword("/api/authentication/login?username=jdoe&password=S3cret!");

            Assert.DoesNotContain("S3cret!", logged);
            // Only the password's value is replaced with four asterisks; the path and the user
            // name stay unchanged.
            Assert.Equal("/api/authentication/login?username=jdoe&password=****", logged);
        }

        [Fact]
        public async Task LocationCapabilityIsPermissionDeniedUntilLocationIsGranted()
        {
            var locator = new GeoLocator(new AppCenterErrorLogger(new EmptyLogger()), new EmptyLogger());
            // The permission set is shared by the whole process, so it is emptied before the test
            // and again after it.
            DeviceStandIn.GrantedPermissions.Clear();
            Assert.Equal(LocationCapabilityStatus.PermissionDenied, await locator.CheckLocationCapabilitiesAsync());

            // Granting LocationWhenInUse alone is enough for FullySupported.
            DeviceStandIn.GrantedPermissions.Add(nameof(Permissions.LocationWhenInUse));
            Assert.Equal(LocationCapabilityStatus.FullySupported, await locator.CheckLocationCapabilitiesAsync());
            DeviceStandIn.GrantedPermissions.Clear();

            // The status is decided by the first of several failures, not the last.
            var failures = new AggregateException(new PermissionException("denied"), new FeatureNotEnabledException("off"));
            Assert.IsType<PermissionException>(failures.GetFirstLegitimateException());
        }

        /// <summary>
        /// The two constructors let the test tell which one the instantiator called, and the new Id
        /// hides the Guid Id that Element already has.
        /// </summary>
        class ParameterPage : ContentPage
        {
            public ParameterPage() { }
            public ParameterPage(Guid id) => Id = id;
            public new Guid Id { get; }
        }

        [Fact]
        public void ViewInstantiatorBuildsPagesWithTheirParameterAndRefusesOtherViews()
        {
            var id = Guid.NewGuid();
            var instantiator = new ViewInstantiator();

            Assert.Equal(id, instantiator.InitializeView<ParameterPage>(typeof(ParameterPage), id).Id);
            // Without a parameter the parameterless constructor is used, so Id stays Guid.Empty.
            Assert.Equal(Guid.Empty, instantiator.InitializeView<ParameterPage>(typeof(ParameterPage)).Id);
            // A Label is not a page, so the instantiator throws ArgumentException.
            Assert.Throws<ArgumentException>(() => instantiator.InitializeView<Label>(typeof(Label), null));
        }
    }
}
