/*
 * Client for the server's PostOffers controller, used to list, inspect, approve, decline and mark
 * shift offers as read, and to poll a division for new ones. Every method follows one pattern: it
 * interpolates a path under CONTROLLER_NAME with the arguments as query values, calls the shared
 * rest client, and converts the CommonResponse<object> into the typed result. Reads use GET, and
 * state changes use POST with no body.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
	public class AdminShiftOffersApiService : IAdminShiftOffersApiService
	{
		private const string CONTROLLER_NAME = "PostOffers";
		private readonly ILorvavanRestClient restClient;

		public AdminShiftOffersApiService(ILorvavanRestClient rc)
		{
			restClient = rc;
		}

		/// <summary>
		/// pageIndex and pageSize are sent exactly as given, with no range check on this side; for
		/// example, 2 and 20 produce pageIndex=2&amp;pageSize=20.
		/// </summary>
		public async Task<CommonResponse<List<ShiftOffer>>> GetWithCascadingLocationInfoAsync(Guid divisionGuid, int pageIndex, int pageSize)
		{
			string path = $"/{CONTROLLER_NAME}/GetWithCascadingLocationInfo?divisionGuid={divisionGuid}&pageIndex={pageIndex}&pageSize={pageSize}";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(path);
			CommonResponse<List<ShiftOffer>> response = responseWithObject.ConvertFromObject<List<ShiftOffer>>();
			return response;
		}

		public async Task<CommonResponse<ShiftOffer>> GetDetailsAsync(Guid postOfferGuid)
		{
			string path = $"/{CONTROLLER_NAME}/GetDetails?postOfferGuid={postOfferGuid}";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(path);
			CommonResponse<ShiftOffer> response = responseWithObject.ConvertFromObject<ShiftOffer>();
			return response;
		}

		/// <summary>
		/// Approve and Decline differ only in the action name. Both send the offer guid as their
		/// sole argument and return the server's bool result.
		/// </summary>
		public async Task<CommonResponse<bool>> ApproveAsync(Guid offerGuid)
		{
			string path = $"/{CONTROLLER_NAME}/Approve?offerGuid={offerGuid}";
			CommonResponse<object> responseWithObject = await restClient.PostAsync(path);
			CommonResponse<bool> response = responseWithObject.ConvertFromObject<bool>();
			return response;
		}

		public async Task<CommonResponse<bool>> DeclineAsync(Guid offerGuid)
		{
			string path = $"/{CONTROLLER_NAME}/Decline?offerGuid={offerGuid}";
			CommonResponse<object> responseWithObject = await restClient.PostAsync(path);
			CommonResponse<bool> response = responseWithObject.ConvertFromObject<bool>();
			return response;
		}

		public async Task<CommonResponse<bool>> MarkAsReadAsync(Guid postOfferGuid)
		{
			string path = $"/{CONTROLLER_NAME}/MarkAsRead?postOfferGuid={postOfferGuid}";
			CommonResponse<object> responseWithObject = await restClient.PostAsync(path);
			CommonResponse<bool> response = responseWithObject.ConvertFromObject<bool>();
			return response;
		}

		/// <summary>
		/// The server route is named CheckHasNewPostOffersInDivision, matching the controller name
		/// rather than this method's name.
		/// </summary>
		public async Task<CommonResponse<bool>> CheckHasNewShiftOffersInDivisionAsync(Guid divisionGuid)
		{
			string path = $"/{CONTROLLER_NAME}/CheckHasNewPostOffersInDivision?divisionGuid={divisionGuid}";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(path);
			CommonResponse<bool> response = responseWithObject.ConvertFromObject<bool>();
			return response;
		}
	}
}
