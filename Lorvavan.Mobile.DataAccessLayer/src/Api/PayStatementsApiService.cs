using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Wrapper for the PayStatements controller. Paged list and detail calls return a
    /// CommonResponse; the PDF download returns raw bytes.
    /// </summary>
    public class PayStatementsApiService : IPayStatementsApiService
    {
        private const string CONTROLLER_NAME = "PayStatements";
        private readonly ILorvavanRestClient restClient;

        public PayStatementsApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        /// <summary>
        /// Uses the DownloadPdf endpoint and returns the raw PDF data.
        /// </summary>
        /// <param name="payStatementGuid">A <see langword="Guid"/> that represents the <see cref="PayStatement"/> that will be downloaded.</param>
        /// <returns>Returns a <strong>byte[]</strong> that represents the <see cref="PayStatement"/>.</returns>
        public async Task<byte[]> DownloadPdfAsync(Guid payStatementGuid)
        {
            // The PDF comes back as raw bytes rather than through the CommonResponse conversion,
            // so no response wrapper or status conversion applies to this result.
            var path = $"/{CONTROLLER_NAME}/DownloadPdf?payStatementGuid={payStatementGuid}";
            return await restClient.GetByteArrayAsync(path);
        }

        /// <summary>
        /// Uses the GetDetails endpoint and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="payStatementGuid">A <see langword="Guid"/> that represents the <see cref="PayStatement"/> that will be retrieved.</param>
        /// <returns>Returns a <see cref="PayStatement"/>.</returns>
        public async Task<CommonResponse<PayStatement>> GetDetailsAsync(Guid payStatementGuid)
        {
            var path = $"/{CONTROLLER_NAME}/GetDetails?payStatementGuid={payStatementGuid}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<PayStatement>();
        }

        /// <summary>
        /// Uses the GetStatements endpoint and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="pageIndex">An offset page that will be returned in the search.</param>
        /// <param name="pageSize">The number of searches that will be returned in the dataset.</param>
        /// <returns>Returns a <strong>list of <see cref="PayStatement"/>.</strong></returns>
        public async Task<CommonResponse<List<PayStatement>>> GetStatementsAsync(int pageIndex, int pageSize)
        {
            // Paging is not scoped to a division, unlike shift offers and time entries.
            var path = $"/{CONTROLLER_NAME}/GetStatements?pageIndex={pageIndex}&pageSize={pageSize}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<List<PayStatement>>();
        }
    }
}
