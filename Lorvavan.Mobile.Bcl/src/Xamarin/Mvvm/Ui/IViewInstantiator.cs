/*
 * Contract turning a runtime Type, plus an optional constructor argument, into an instance typed
 * as T, where T is constrained to VisualElement.
 */
using System;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Ui
{
    public interface IViewInstantiator
    {
        T InitializeView<T>(Type pageType) where T : VisualElement;
        T InitializeView<T>(Type pageType, object constructorParameter) where T : VisualElement;
    }
}
