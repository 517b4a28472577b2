/*
 * Declares asynchronous calls for administering shift offers: a paged list for a division, details
 * of one offer, approve, decline and mark-as-read actions, and a check for new offers in a
 * division, each wrapped in a CommonResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IAdminShiftOffersApiService
    {
        Task<CommonResponse<List<ShiftOffer>>> GetWithCascadingLocationInfoAsync(Guid divisionGuid, int pageIndex, int pageSize);
        Task<CommonResponse<ShiftOffer>> GetDetailsAsync(Guid postOfferGuid);
        Task<CommonResponse<bool>> ApproveAsync(Guid offerGuid);
        Task<CommonResponse<bool>> DeclineAsync(Guid offerGuid);
        Task<CommonResponse<bool>> MarkAsReadAsync(Guid postOfferGuid);
        Task<CommonResponse<bool>> CheckHasNewShiftOffersInDivisionAsync(Guid divisionGuid);
    }
}
