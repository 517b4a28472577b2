/*
 * Declares one parameterless call that returns the purchased module names as a list of strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IPurchasedModulesApiService
    {
        Task<CommonResponse<List<string>>> GetAsync();
    }
}
