using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Logging;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Permissions
{
	/// <summary>
	/// Class supports the interface for checking and requesting app permissions
	/// </summary>
	public class PermissionsService : IPermissionsService
	{
		#region Private fields

		private readonly ILogger logger;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor for the permissions service
		/// </summary>
		/// <param name="l">The logger implementation</param>
		public PermissionsService(ILogger l)
		{
			this.logger = l;
		}

		#endregion

		#region IPermissionsService implementation

		/// <summary>
		/// Checks whether each of the listed permissions is granted to the app.
		/// </summary>
		/// <param name="permissionTypes">The permissions to check.</param>
		/// <returns>A dictionary holding, for each permission, whether it is granted.</returns>
		public async Task<Dictionary<PermissionType, bool>> CheckArePermissionsGrantedAsync(params PermissionType[] permissionTypes)
		{
			Dictionary<PermissionType, bool> permissionsDictionary = new Dictionary<PermissionType, bool>();

			foreach (var permissionType in permissionTypes)
			{
				bool isGranted = await CheckIsPermissionGrantedAsync(permissionType);
				permissionsDictionary.Add(permissionType, isGranted);
			}

			return permissionsDictionary;
		}

		/// <summary>
		/// Only a Granted status counts as granted; denied, restricted, disabled or unknown all
		/// yield false.
		/// </summary>
		public async Task<bool> CheckIsPermissionGrantedAsync(PermissionType permissionType)
		{
			this.logger.LogEmptyTrace();

			global::Xamarin.Essentials.Permissions.BasePermission permission = PermissionTypeMapper.Map(permissionType);
			PermissionStatus status = await permission.CheckStatusAsync();

			this.logger.LogDebug($"{permission} permission status: {status}");

			bool isGranted = status == PermissionStatus.Granted;

			return isGranted;
		}

		/// <summary>
		/// Requests run in order, each awaited before the next, so the user sees one prompt at a
		/// time; results are only logged, not returned.
		/// </summary>
		public async Task RequestPermissionAsync(params PermissionType[] permissionTypes)
		{
			this.logger.LogEmptyTrace();

			// The mapping is materialised first, so an unsupported permission type throws before
			// any prompt is shown.
			global::Xamarin.Essentials.Permissions.BasePermission[] permissions = PermissionTypeMapper.Map(permissionTypes).ToArray();
			foreach (var permission in permissions)
			{
				PermissionStatus result = await permission.RequestAsync();
				this.logger.LogDebug($"{permission.GetType()}: {result}");
			}
		}

		#endregion

	}
}
