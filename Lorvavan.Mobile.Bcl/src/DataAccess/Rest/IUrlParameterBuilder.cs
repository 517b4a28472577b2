/*
 * Turns URL parameter strings into one parameter string. The params overload takes loose arguments
 * or an array.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.DataAccess.Rest
{
    public interface IUrlParameterBuilder
    {
        string BuildUrlParameterString(IEnumerable<string> urlParameters);

        string BuildUrlParameterString(params string[] urlParameters);
    }
}
