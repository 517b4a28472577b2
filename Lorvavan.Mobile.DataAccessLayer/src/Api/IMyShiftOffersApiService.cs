/*
 * Declares shift-offer calls keyed by an offer Guid (details, accept, reject and mark as read).
 * Two further calls are scoped to a division: a paged ShiftOffer list with cascading location
 * information, and a bool check for whether the division has a new offer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IMyShiftOffersApiService
    {
        Task<CommonResponse<List<ShiftOffer>>> GetWithCascadingLocationInfoAsync(
            Guid divisionGuid,
            int pageIndex,
            int pageSize);

        Task<CommonResponse<ShiftOffer>> GetDetailsAsync(
            Guid postOfferGuid);

        Task<CommonResponse<bool>> AcceptAsync(
            Guid postOfferGuid);

        Task<CommonResponse<bool>> RejectAsync(
            Guid postOfferGuid);

        Task<CommonResponse<bool>> MarkAsReadAsync(
            Guid postOfferGuid);

        Task<CommonResponse<bool>> CheckHasNewShiftOfferInDivisionAsync(
            Guid divisionGuid);
    }
}
