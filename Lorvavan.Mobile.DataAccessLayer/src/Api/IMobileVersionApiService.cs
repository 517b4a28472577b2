/*
 * Declares a version check that answers with a CommonResponse<bool>, overloaded to take either a
 * System.Version or a version string.
 */
using System;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IMobileVersionApiService
    {
        Task<CommonResponse<bool>> CheckVersionAsync(
            Version version);

        Task<CommonResponse<bool>> CheckVersionAsync(
            string version);
    }
}
