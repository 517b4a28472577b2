using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Thin wrapper over the shared REST client for the MyPostOffers controller. Every call builds
    /// a relative path, sends it, and converts the untyped result into a typed CommonResponse; no
    /// state is kept between calls.
    /// </summary>
    public class MyShiftOffersApiService : IMyShiftOffersApiService
    {
        /// <summary>
        /// The server controller is named MyPostOffers even though this class and its models speak
        /// of shift offers, so route strings must keep the PostOffer wording.
        /// </summary>
        private const string CONTROLLER_NAME = "MyPostOffers";
        private readonly ILorvavanRestClient restClient;

        public MyShiftOffersApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        /// <summary>
        /// Uses the MyPostOffers endpoint GetWithCascadingLocationInfo action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="divisionGuid">A <see langword="Guid"/> that the search will occur in.</param>
        /// <param name="pageIndex">An offset page that will be returned in the search.</param>
        /// <param name="pageSize">The number of searches that will be returned in the dataset.</param>
        /// <returns>A list of <see cref="ShiftOffer"/>.</returns>
        public async Task<CommonResponse<List<ShiftOffer>>> GetWithCascadingLocationInfoAsync(Guid divisionGuid, int pageIndex, int pageSize)
        {
            // Guid and int interpolate without culture-specific characters, so this path needs no
            // invariant formatting or URL encoding. Paging values are passed through unchecked;
            // zero or negative values go to the server as-is.
            var path = $"/{CONTROLLER_NAME}/GetWithCascadingLocationInfo?divisionGuid={divisionGuid}&pageIndex={pageIndex}&pageSize={pageSize}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<List<ShiftOffer>>();
        }

        /// <summary>
        /// Uses the MyPostOffers endpoint GetDetails action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="postOfferGuid">A <see langword="Guid"/> that represents the <see cref="ShiftOffer"/> that will be retrieved.</param>
        /// <returns>A <see cref="ShiftOffer"/>.</returns>
        public async Task<CommonResponse<ShiftOffer>> GetDetailsAsync(Guid postOfferGuid)
        {
            var path = $"/{CONTROLLER_NAME}/GetDetails?postOfferGuid={postOfferGuid}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<ShiftOffer>();
        }

        /// <summary>
        /// Uses the MyPostOffers endpoint Accept action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="postOfferGuid">A <see langword="Guid"/> that represents the <see cref="ShiftOffer"/> that will be accepted.</param>
        /// <returns>Returns a <strong>boolean</strong> stating if the <see cref="ShiftOffer"/> has been accepted or not.</returns>
        public async Task<CommonResponse<bool>> AcceptAsync(Guid postOfferGuid)
        {
            var path = $"/{CONTROLLER_NAME}/Accept?postOfferGuid={postOfferGuid}";
            // Accept changes server state, so it goes out as POST with every argument in the query
            // string and no body.
            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<bool>();
        }

        /// <summary>
        /// Uses the MyPostOffers endpoint Reject action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="postOfferGuid">A <see langword="Guid"/> that represents the <see cref="ShiftOffer"/> that will be rejected.</param>
        /// <returns>Returns a <strong>boolean</strong> stating if the <see cref="ShiftOffer"/> has been rejected or not.</returns>
        public async Task<CommonResponse<bool>> RejectAsync(Guid postOfferGuid)
        {
            var path = $"/{CONTROLLER_NAME}/Reject?postOfferGuid={postOfferGuid}";
            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<bool>();
        }

        /// <summary>
        /// Uses the MyPostOffers endpoint MarkAsRead action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="postOfferGuid">A <see langword="Guid"/> that represents the <see cref="ShiftOffer"/> that will be marked as read.</param>
        /// <returns>Returns a <strong>boolean</strong> stating if the <see cref="ShiftOffer"/> has been marked as read or not.</returns>
        public async Task<CommonResponse<bool>> MarkAsReadAsync(Guid postOfferGuid)
        {
            var path = $"/{CONTROLLER_NAME}/MarkAsRead?postOfferGuid={postOfferGuid}";
            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<bool>();
        }

        /// <summary>
        /// Uses the MyPostOffers endpoint CheckHasNewPostOfferInDivision action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="divisionGuid">A <see langword="Guid"/> that represents the divison ID for the search will occur in.</param>
        /// <returns>Returns a <strong>boolean</strong> stating if there is or isn't a new <see cref="ShiftOffer"/> within the passed in <strong>divisionGuid</strong>.</returns>
        public async Task<CommonResponse<bool>> CheckHasNewShiftOfferInDivisionAsync(Guid divisionGuid)
        {
            // The action name still uses PostOffer while the method says ShiftOffer; renaming one
            // side alone breaks the route.
            var path = $"/{CONTROLLER_NAME}/CheckHasNewPostOfferInDivision?divisionGuid={divisionGuid}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<bool>();
        }
    }
}
