/*
 * Declares the contract for a REST client. Every request member takes a query string and returns
 * CommonResponse<object>, except the two byte-array reads, which return raw bytes with no response
 * wrapper. Each verb comes in a blocking form and a Task-based form with matching parameters. The
 * three void members take no query string and send no request.
 */
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.DataAccess.Rest;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface ILorvavanRestClient
    {
        void SetPortalHost(
            string portalHost);

        void SetBaseUrl(
            string hostname);

        void ClearCookies();

        CommonResponse<object> Get(string queryString);

        Task<CommonResponse<object>> GetAsync(string queryString);

        Task<byte[]> GetByteArrayAsync(string queryString);

        byte[] GetByteArray(string queryString);

        CommonResponse<object> Post(string queryString);

        CommonResponse<object> Post(string queryString, string contentJson);

        /// <summary>
        /// Request bodies are passed as JSON already serialised to a string. The header overloads
        /// of Post and Put add a ContentHeaderCollection alongside that body.
        /// </summary>
        CommonResponse<object> Post(string queryString, string contentJson, ContentHeaderCollection headers);

        Task<CommonResponse<object>> PostAsync(string queryString);

        Task<CommonResponse<object>> PostAsync(string queryString, string contentJson);

        Task<CommonResponse<object>> PostAsync(string queryString, string contentJson, ContentHeaderCollection headers);

        CommonResponse<object> Put(string queryString, string contentJson);

        CommonResponse<object> Put(string queryString, string contentJson, ContentHeaderCollection headers);

        Task<CommonResponse<object>> PutAsync(string queryString, string contentJson);

        Task<CommonResponse<object>> PutAsync(string queryString, string contentJson, ContentHeaderCollection headers);

        CommonResponse<object> Delete(string queryString);

        Task<CommonResponse<object>> DeleteAsync(string queryString);
    }
}
