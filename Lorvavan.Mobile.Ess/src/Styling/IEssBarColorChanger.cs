/*
 * Contract that switches bar colors between an admin scheme and a user scheme.
 */
namespace Lorvavan.Mobile.Ess.Styling
{
    public interface IEssBarColorChanger
    {
        void SetAdminColors();
        void SetUserColors();
    }
}
