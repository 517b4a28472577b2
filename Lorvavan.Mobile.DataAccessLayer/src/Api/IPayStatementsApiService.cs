/*
 * Declares pay-statement calls: a paged list that takes no division or user argument, details by
 * Guid, and a PDF download by Guid. The download returns raw bytes rather than a CommonResponse
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IPayStatementsApiService
    {
        Task<byte[]> DownloadPdfAsync(
            Guid payStatementGuid);

        Task<CommonResponse<PayStatement>> GetDetailsAsync(
            Guid payStatementGuid);
        
        Task<CommonResponse<List<PayStatement>>> GetStatementsAsync(
            int pageIndex,
            int pageSize);
    }
}
