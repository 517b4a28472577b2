/*
 * Declares a single call that uploads a log file described by LogFileUploadParameters and reports
 * the outcome as a CommonResponse<bool>.
 */
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiParameters;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IMobileDiagnosticsApiService
    {
        Task<CommonResponse<bool>> UploadLogAsync(
            LogFileUploadParameters logFileUploadParameters);
    }
}
