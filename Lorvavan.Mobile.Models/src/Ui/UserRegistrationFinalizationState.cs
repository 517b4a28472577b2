/*
 * Registration finalization progress, where Finalizing is value 0 and so the default.
 */
namespace Lorvavan.Mobile.Models.Ui
{
    public enum UserRegistrationFinalizationState
    {
        Finalizing,
        Success,
        Failed,
    }
}
