/*
 * Contract for a parameterless check that returns whether the app is activated.
 */
using System;
namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public interface IActivationStateBusinessLogic
    {
        Boolean CheckIsAppActivated();
    }
}
