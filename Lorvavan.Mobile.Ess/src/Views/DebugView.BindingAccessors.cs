/*
 * Gives static, per-property read and write access to values nested one level inside a
 * DebugViewModel: its BuildInformation, ConnectionInformation, Device and User objects. Each
 * property gets a getter that returns the value paired with a Found flag, two source methods, and,
 * for most properties, a setter. One source method returns the view model where the path starts;
 * the other returns the nested object that owns the property. Getters and setters accept a null
 * model or a null nested object: getters then report Found as false, and setters do nothing. No
 * fields or state are shared, so the methods can be called in any order.
 */
namespace Lorvavan.Mobile.Ess.Views
{
    using System;

    using Lorvavan.Mobile.Ess.Controls;
    using Lorvavan.Mobile.Ess.PageTypes;
    using Lorvavan.Mobile.Ess.ViewModels;
    using Lorvavan.Mobile.Models.Mobile;
    using Lorvavan.Mobile.Models.Preferences;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class DebugView : AuthenticatedContentPage, IEssUserPage
    {
        /// <summary>
        /// Found is computed from whether BuildInformation exists, not from PackageName itself. A
        /// present BuildInformation with a null PackageName gives (null, true), while a null model
        /// or a null BuildInformation gives (null, false). The flag is the only way to tell an
        /// empty value from a path that could not be followed.
        /// </summary>
        private static (string PackageName, bool Found) TryGetBuildInformationPackageName(DebugViewModel model)
            => (model?.BuildInformation?.PackageName, model?.BuildInformation is not null);

        /// <summary>
        /// When the model or BuildInformation is null, the assignment is dropped without throwing
        /// and nothing is reported. A caller cannot learn from this method whether the write took
        /// effect.
        /// </summary>
        private static void TrySetBuildInformationPackageName(DebugViewModel model, string packageName)
        {
            if (model?.BuildInformation is not null)
            {
                model.BuildInformation.PackageName = packageName;
            }
        }

        /// <summary>
        /// Returns the root of the path to PackageName, which is the view model itself; a null
        /// model is returned unchanged.
        /// </summary>
        private static object GetBuildInformationPackageNameSource(DebugViewModel model)
            => model;

        /// <summary>
        /// Returns the object that directly owns PackageName. The model is dereferenced without a
        /// null-conditional, so a non-null model is a precondition here. BuildInformation may still
        /// come back as null.
        /// </summary>
        private static object GetDynamicMemberBuildInformationPackageNameSource(DebugViewModel model)
            => model.BuildInformation;

        private static (string Version, bool Found) TryGetBuildInformationVersion(DebugViewModel model)
            => (model?.BuildInformation?.Version, model?.BuildInformation is not null);

        /// <summary>
        /// Same guard as the PackageName setter: with no BuildInformation, the new Version is
        /// discarded.
        /// </summary>
        private static void TrySetBuildInformationVersion(DebugViewModel model, string version)
        {
            if (model?.BuildInformation is not null)
            {
                model.BuildInformation.Version = version;
            }
        }

        private static object GetBuildInformationVersionSource(DebugViewModel model)
            => model;

        /// <summary>
        /// Expects a non-null model, like every GetDynamicMember method in this class.
        /// </summary>
        private static object GetDynamicMemberBuildInformationVersionSource(DebugViewModel model)
            => model.BuildInformation;

        private static (string BuildNumber, bool Found) TryGetBuildInformationBuildNumber(DebugViewModel model)
            => (model?.BuildInformation?.BuildNumber, model?.BuildInformation is not null);

        /// <summary>
        /// The BuildNumber is stored as given; this method neither parses nor checks the string.
        /// </summary>
        private static void TrySetBuildInformationBuildNumber(DebugViewModel model, string buildNumber)
        {
            if (model?.BuildInformation is not null)
            {
                model.BuildInformation.BuildNumber = buildNumber;
            }
        }

        private static object GetBuildInformationBuildNumberSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberBuildInformationBuildNumberSource(DebugViewModel model)
            => model.BuildInformation;

        /// <summary>
        /// BranchName has a getter and the two source methods but no setter, so these accessors can
        /// only read it.
        /// </summary>
        private static (string BranchName, bool Found) TryGetBuildInformationBranchName(DebugViewModel model)
            => (model?.BuildInformation?.BranchName, model?.BuildInformation is not null);

        private static object GetBuildInformationBranchNameSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberBuildInformationBranchNameSource(DebugViewModel model)
            => model.BuildInformation;

        /// <summary>
        /// The tuple element is declared string? here, unlike the BuildInformation string getters
        /// above. Either way, a missing BuildInformation yields (null, false).
        /// </summary>
        private static (string? CommitHash, bool Found) TryGetBuildInformationCommitHash(DebugViewModel model)
            => (model?.BuildInformation?.CommitHash, model?.BuildInformation is not null);

        private static object GetBuildInformationCommitHashSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberBuildInformationCommitHashSource(DebugViewModel model)
            => model.BuildInformation;

        /// <summary>
        /// BuildDate is a value type, so the null-conditional chain needs ?? default. If
        /// BuildInformation is null the result is (DateTime.MinValue, false). Only Found separates
        /// this from a real BuildDate equal to DateTime.MinValue, which gives (DateTime.MinValue,
        /// true).
        /// </summary>
        private static (DateTime BuildDate, bool Found) TryGetBuildInformationBuildDate(DebugViewModel model)
            => (model?.BuildInformation?.BuildDate ?? default, model?.BuildInformation is not null);

        /// <summary>
        /// BuildDate is read-only here as well: there is a getter and source methods, but no
        /// setter.
        /// </summary>
        private static object GetBuildInformationBuildDateSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberBuildInformationBuildDateSource(DebugViewModel model)
            => model.BuildInformation;

        /// <summary>
        /// The Found flag now follows ConnectionInformation rather than BuildInformation. Example:
        /// a model whose ConnectionInformation is null gives (null, false).
        /// </summary>
        private static (string? Hostname, bool Found) TryGetConnectionInformationHostname(DebugViewModel model)
            => (model?.ConnectionInformation?.Hostname, model?.ConnectionInformation is not null);

        /// <summary>
        /// Writes go through only when ConnectionInformation exists; otherwise the hostname
        /// argument is ignored.
        /// </summary>
        private static void TrySetConnectionInformationHostname(DebugViewModel model, string hostname)
        {
            if (model?.ConnectionInformation is not null)
            {
                model.ConnectionInformation.Hostname = hostname;
            }
        }

        private static object GetConnectionInformationHostnameSource(DebugViewModel model)
            => model;

        /// <summary>
        /// Returns ConnectionInformation as the owner of Hostname; this throws
        /// NullReferenceException if the model is null.
        /// </summary>
        private static object GetDynamicMemberConnectionInformationHostnameSource(DebugViewModel model)
            => model.ConnectionInformation;

        private static (string PortalHost, bool Found) TryGetConnectionInformationPortalHost(DebugViewModel model)
            => (model?.ConnectionInformation?.PortalHost, model?.ConnectionInformation is not null);

        /// <summary>
        /// Same drop-on-null rule as the Hostname setter, keyed on ConnectionInformation.
        /// </summary>
        private static void TrySetConnectionInformationPortalHost(DebugViewModel model, string portalHost)
        {
            if (model?.ConnectionInformation is not null)
            {
                model.ConnectionInformation.PortalHost = portalHost;
            }
        }

        private static object GetConnectionInformationPortalHostSource(DebugViewModel model)
            => model;

        /// <summary>
        /// Owner object for PortalHost; this may be null even when the model is not.
        /// </summary>
        private static object GetDynamicMemberConnectionInformationPortalHostSource(DebugViewModel model)
            => model.ConnectionInformation;

        /// <summary>
        /// A Guid cannot be null, so a missing Device becomes (Guid.Empty, false). A present Device
        /// whose id is Guid.Empty gives (Guid.Empty, true), so callers must check Found rather than
        /// compare against Guid.Empty.
        /// </summary>
        private static (Guid DeviceGlobalId, bool Found) TryGetDeviceDeviceGlobalId(DebugViewModel model)
            => (model?.Device?.DeviceGlobalId ?? default, model?.Device is not null);

        /// <summary>
        /// Any Guid, including Guid.Empty, is written as is when Device exists.
        /// </summary>
        private static void TrySetDeviceDeviceGlobalId(DebugViewModel model, Guid deviceGlobalId)
        {
            if (model?.Device is not null)
            {
                model.Device.DeviceGlobalId = deviceGlobalId;
            }
        }

        private static object GetDeviceDeviceGlobalIdSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberDeviceDeviceGlobalIdSource(DebugViewModel model)
            => model.Device;

        /// <summary>
        /// The token comes back as stored; Found reflects only whether Device exists.
        /// </summary>
        private static (string NotificationToken, bool Found) TryGetDeviceNotificationToken(DebugViewModel model)
            => (model?.Device?.NotificationToken, model?.Device is not null);

        /// <summary>
        /// With a null Device the token is not stored anywhere, and no error signals that.
        /// </summary>
        private static void TrySetDeviceNotificationToken(DebugViewModel model, string notificationToken)
        {
            if (model?.Device is not null)
            {
                model.Device.NotificationToken = notificationToken;
            }
        }

        private static object GetDeviceNotificationTokenSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberDeviceNotificationTokenSource(DebugViewModel model)
            => model.Device;

        /// <summary>
        /// For bool properties, default is false. No User gives (false, false), and a User that
        /// cannot punch in gives (false, true).
        /// </summary>
        private static (bool CanPunchIn, bool Found) TryGetUserCanPunchIn(DebugViewModel model)
            => (model?.User?.CanPunchIn ?? default, model?.User is not null);

        /// <summary>
        /// The flag is assigned directly; no other User state is changed by this method.
        /// </summary>
        private static void TrySetUserCanPunchIn(DebugViewModel model, bool canPunchIn)
        {
            if (model?.User is not null)
            {
                model.User.CanPunchIn = canPunchIn;
            }
        }

        private static object GetUserCanPunchInSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserCanPunchInSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// Same Guid handling as DeviceGlobalId, with Found following User. Example: a null model
        /// gives (Guid.Empty, false).
        /// </summary>
        private static (Guid ClientsGlobalId, bool Found) TryGetUserClientsGlobalId(DebugViewModel model)
            => (model?.User?.ClientsGlobalId ?? default, model?.User is not null);

        private static void TrySetUserClientsGlobalId(DebugViewModel model, Guid clientsGlobalId)
        {
            if (model?.User is not null)
            {
                model.User.ClientsGlobalId = clientsGlobalId;
            }
        }

        private static object GetUserClientsGlobalIdSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserClientsGlobalIdSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// ClientName is returned as stored; this getter does no trimming or formatting.
        /// </summary>
        private static (string ClientName, bool Found) TryGetUserClientName(DebugViewModel model)
            => (model?.User?.ClientName, model?.User is not null);

        private static void TrySetUserClientName(DebugViewModel model, string clientName)
        {
            if (model?.User is not null)
            {
                model.User.ClientName = clientName;
            }
        }

        private static object GetUserClientNameSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserClientNameSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// A null User maps to (Guid.Empty, false) through the ?? default on the Guid.
        /// </summary>
        private static (Guid DivisionsGlobalId, bool Found) TryGetUserDivisionsGlobalId(DebugViewModel model)
            => (model?.User?.DivisionsGlobalId ?? default, model?.User is not null);

        private static void TrySetUserDivisionsGlobalId(DebugViewModel model, Guid divisionsGlobalId)
        {
            if (model?.User is not null)
            {
                model.User.DivisionsGlobalId = divisionsGlobalId;
            }
        }

        private static object GetUserDivisionsGlobalIdSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserDivisionsGlobalIdSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// Found depends only on User being present, so an empty or null DivisionName still reports
        /// true.
        /// </summary>
        private static (string DivisionName, bool Found) TryGetUserDivisionName(DebugViewModel model)
            => (model?.User?.DivisionName, model?.User is not null);

        private static void TrySetUserDivisionName(DebugViewModel model, string divisionName)
        {
            if (model?.User is not null)
            {
                model.User.DivisionName = divisionName;
            }
        }

        private static object GetUserDivisionNameSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserDivisionNameSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// DivisionSchedulingType is held as a plain string, and the setter below stores any string
        /// unchecked.
        /// </summary>
        private static (string DivisionSchedulingType, bool Found) TryGetUserDivisionSchedulingType(DebugViewModel model)
            => (model?.User?.DivisionSchedulingType, model?.User is not null);

        private static void TrySetUserDivisionSchedulingType(DebugViewModel model, string divisionSchedulingType)
        {
            if (model?.User is not null)
            {
                model.User.DivisionSchedulingType = divisionSchedulingType;
            }
        }

        private static object GetUserDivisionSchedulingTypeSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserDivisionSchedulingTypeSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// Guid pattern again: the id is paired with whether User was reachable.
        /// </summary>
        private static (Guid DomainsGlobalId, bool Found) TryGetUserDomainsGlobalId(DebugViewModel model)
            => (model?.User?.DomainsGlobalId ?? default, model?.User is not null);

        private static void TrySetUserDomainsGlobalId(DebugViewModel model, Guid domainsGlobalId)
        {
            if (model?.User is not null)
            {
                model.User.DomainsGlobalId = domainsGlobalId;
            }
        }

        private static object GetUserDomainsGlobalIdSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserDomainsGlobalIdSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// Returns (DomainName, true) whenever User exists, whatever DomainName holds.
        /// </summary>
        private static (string DomainName, bool Found) TryGetUserDomainName(DebugViewModel model)
            => (model?.User?.DomainName, model?.User is not null);

        private static void TrySetUserDomainName(DebugViewModel model, string domainName)
        {
            if (model?.User is not null)
            {
                model.User.DomainName = domainName;
            }
        }

        private static object GetUserDomainNameSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserDomainNameSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// A missing User yields Guid.Empty with Found false, as in the other User Guid getters.
        /// </summary>
        private static (Guid EmployeeGlobalId, bool Found) TryGetUserEmployeeGlobalId(DebugViewModel model)
            => (model?.User?.EmployeeGlobalId ?? default, model?.User is not null);

        private static void TrySetUserEmployeeGlobalId(DebugViewModel model, Guid employeeGlobalId)
        {
            if (model?.User is not null)
            {
                model.User.EmployeeGlobalId = employeeGlobalId;
            }
        }

        private static object GetUserEmployeeGlobalIdSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserEmployeeGlobalIdSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// Same shape as EmployeeGlobalId, reading a separate property of User.
        /// </summary>
        private static (Guid EmployeePersonalGlobalId, bool Found) TryGetUserEmployeePersonalGlobalId(DebugViewModel model)
            => (model?.User?.EmployeePersonalGlobalId ?? default, model?.User is not null);

        /// <summary>
        /// The value is not compared with EmployeeGlobalId or any other id before assignment.
        /// </summary>
        private static void TrySetUserEmployeePersonalGlobalId(DebugViewModel model, Guid employeePersonalGlobalId)
        {
            if (model?.User is not null)
            {
                model.User.EmployeePersonalGlobalId = employeePersonalGlobalId;
            }
        }

        private static object GetUserEmployeePersonalGlobalIdSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserEmployeePersonalGlobalIdSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// FirstName can be both read and written; this differs from FullName and Initials below,
        /// which have only getters.
        /// </summary>
        private static (string FirstName, bool Found) TryGetUserFirstName(DebugViewModel model)
            => (model?.User?.FirstName, model?.User is not null);

        private static void TrySetUserFirstName(DebugViewModel model, string firstName)
        {
            if (model?.User is not null)
            {
                model.User.FirstName = firstName;
            }
        }

        private static object GetUserFirstNameSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserFirstNameSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// FullName is read-only through these accessors, so changing it means setting it on User
        /// by other means.
        /// </summary>
        private static (string FullName, bool Found) TryGetUserFullName(DebugViewModel model)
            => (model?.User?.FullName, model?.User is not null);

        private static object GetUserFullNameSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserFullNameSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// Initials is also getter-only; a null User gives (null, false).
        /// </summary>
        private static (string Initials, bool Found) TryGetUserInitials(DebugViewModel model)
            => (model?.User?.Initials, model?.User is not null);

        private static object GetUserInitialsSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserInitialsSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// A bool getter, so a missing User gives (false, false), which is distinct from (false,
        /// true) when the flag is really off.
        /// </summary>
        private static (bool IsMobilePendingPunchAllowed, bool Found) TryGetUserIsMobilePendingPunchAllowed(DebugViewModel model)
            => (model?.User?.IsMobilePendingPunchAllowed ?? default, model?.User is not null);

        /// <summary>
        /// Only the pending-punch flag on User is set; CanPunchIn is left as it is.
        /// </summary>
        private static void TrySetUserIsMobilePendingPunchAllowed(DebugViewModel model, bool isMobilePendingPunchAllowed)
        {
            if (model?.User is not null)
            {
                model.User.IsMobilePendingPunchAllowed = isMobilePendingPunchAllowed;
            }
        }

        private static object GetUserIsMobilePendingPunchAllowedSource(DebugViewModel model)
            => model;

        private static object GetDynamicMemberUserIsMobilePendingPunchAllowedSource(DebugViewModel model)
            => model.User;

        /// <summary>
        /// With User present, the result is (IsSsoClient, true); otherwise it is (false, false).
        /// </summary>
        private static (bool IsSsoClient, bool Found) TryGetUserIsSsoClient(DebugViewModel model)
            => (model?.User?.IsSsoClient ?? default, model?.User is not null);

        /// <summary>
        /// Dropped silently when the model or User is null.
        /// </summary>
        private static void TrySetUserIsSsoClient(DebugViewModel model, bool isSsoClient)
        {
            if (model?.User is not null)
            {
                model.User.IsSsoClient = isSsoClient;
            }
        }

        private static object GetUserIsSsoClientSource(DebugViewModel model)
            => model;

        /// <summary>
        /// Returns User as the direct owner of IsSsoClient. Because the model is dereferenced
        /// without a null check, a null model throws here even though the getter and setter above
        /// accept it.
        /// </summary>
        private static object GetDynamicMemberUserIsSsoClientSource(DebugViewModel model)
            => model.User;

    }
}
