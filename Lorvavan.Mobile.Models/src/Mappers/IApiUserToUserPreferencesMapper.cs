/*
 * Contract for converting authenticated API users into preferences User objects, one at a time or
 * as a sequence.
 */
using System.Collections.Generic;

using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Models.Mappers
{
    public interface IApiUserToUserPreferencesMapper
    {
        User Map(AuthenticatedUser authenticatedUser);
        IEnumerable<User> Map(IEnumerable<AuthenticatedUser> authenticatedUser);
    }
}
