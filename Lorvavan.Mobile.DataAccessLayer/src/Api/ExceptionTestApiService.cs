/*
 * Calls the server's ExceptionTest/GetException endpoint with a GET and converts the reply to
 * CommonResponse<DateTime>, using the same request and conversion path as the other API services.
 */
using System;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
	public class ExceptionTestApiService : IExceptionTestApiService
	{
		private const string CONTROLLER_NAME = "ExceptionTest";
		private readonly ILorvavanRestClient restClient;

		public ExceptionTestApiService(ILorvavanRestClient rc)
		{
			restClient = rc;
		}

		public async Task<CommonResponse<DateTime>> GetExceptionAsync()
		{
			string url = $"/{CONTROLLER_NAME}/GetException";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(url);
			CommonResponse<DateTime> response = responseWithObject.ConvertFromObject<DateTime>();
			return response;
		}
	}
}
