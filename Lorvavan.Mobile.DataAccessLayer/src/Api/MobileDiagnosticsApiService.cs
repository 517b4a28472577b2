/*
 * Uploads diagnostic log data: the parameters object is serialized to JSON by the injected mapper,
 * POSTed as the body to the MobileDiagnostics UploadLog route, and the reply is converted into a
 * CommonResponse of bool.
 */
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiParameters;
using Lorvavan.Mobile.Models.Mappers;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public class MobileDiagnosticsApiService : IMobileDiagnosticsApiService
    {
        private const string CONTROLLER_NAME = "MobileDiagnostics";

        private readonly IJsonMapper<LogFileUploadParameters> _logFileUploadParametersMapper;

        private readonly ILorvavanRestClient _restClient;

        /// <summary>
        /// Unlike the other services, this constructor takes the mapper before the rest client, so
        /// any manual construction must pass them in that order.
        /// </summary>
        public MobileDiagnosticsApiService(IJsonMapper<LogFileUploadParameters> logFileUploadParametersMapper, ILorvavanRestClient restClient)
        {
            _logFileUploadParametersMapper = logFileUploadParametersMapper;
            _restClient = restClient;
        }

        public async Task<CommonResponse<bool>> UploadLogAsync(LogFileUploadParameters logFileUploadParameters)
        {
            string lfupJson = _logFileUploadParametersMapper.Serialize(logFileUploadParameters);
            var url = $"/{CONTROLLER_NAME}/UploadLog";
            var responseWithObject = await _restClient.PostAsync(url, lfupJson);
            return responseWithObject.ConvertFromObject<bool>();
        }
    }
}
