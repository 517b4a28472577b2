/*
 * Round-trips a fully filled User through UserPreferencesService, which is built from a reader, a
 * writer and a deleter over plain and secure preferences. A new service is built for each call, so
 * the value read back comes from the device storage in DeviceStandIn.Folder and not from an object
 * kept in memory. After Remove, Get still returns a User, with UsersGlobalId set to Guid.Empty.
 */
using System;
using System.IO;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Models.Preferences;
using Xamarin.Essentials;
using Xunit;

namespace Lorvavan.Tests
{
    public class DataAccessTests
    {
        static UserPreferencesService NewUserPreferences() =>
            new UserPreferencesService(
                new UserPreferencesReaderService(new PreferencesReader(), new SecurePreferencesReader()),
                new UserPreferencesWriterService(new PreferencesWriter(), new SecurePreferencesWriter()),
                new UserPreferencesDeleterService(new PreferencesWriter(), new SecurePreferencesWriter()));

        [Fact]
        public void SignedInUserIsStoredOnTheDeviceAndRemovedAtSignOut()
        {
            // A new folder for this test, so no earlier user can be read back.
            DeviceStandIn.Folder = Path.Combine(Path.GetTempPath(), "lorvavan-tests-" + Guid.NewGuid().ToString("N"));
            var user = new User
            {
                UsersGlobalId = Guid.NewGuid(), LoginName = "ann@example.com", Username = "ann", Password = "Spring2026",
                UserPin = 427, IsMobileAdmin = true, FirstName = "Ann", LastName = "Lee", ClientsGlobalId = Guid.NewGuid(),
                ClientName = "Acme", DivisionsGlobalId = Guid.NewGuid(), DivisionName = "North", DivisionSchedulingType = "Shift", DomainName = "acme.portal", ProfileImagePath = "ann.png",
                EmployeeGlobalId = Guid.NewGuid(), CanPunchIn = true, IsMobilePendingPunchAllowed = true
            };

            NewUserPreferences().Set(user);
            var read = NewUserPreferences().Get();

            Assert.Equal(user, read);
            Assert.True(read.IsMobileAdmin);
            NewUserPreferences().Remove();
            // Removal leaves Get returning a User whose id is Guid.Empty, not null.
            Assert.Equal(Guid.Empty, NewUserPreferences().Get().UsersGlobalId);
        }
    }
}
