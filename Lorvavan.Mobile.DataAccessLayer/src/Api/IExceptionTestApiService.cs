/*
 * Declares one asynchronous call whose CommonResponse carries a DateTime payload.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IExceptionTestApiService
    {
        Task<CommonResponse<DateTime>> GetExceptionAsync();
    }
}
