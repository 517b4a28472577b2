/*
 * Contract for turning a schedule punch response into display text.
 */
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.Mappers
{
    public interface ILocalizedSchedulePunchResponseMapper
    {
        string Map(SchedulePunchResponse schedulePunchResponse);
    }
}
