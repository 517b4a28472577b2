/*
 * Declares a parameterless log-off call that reports its outcome as a bool.
 */
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IUAccountApiService
    {
        Task<CommonResponse<bool>> LogOffAsync();
    }
}
