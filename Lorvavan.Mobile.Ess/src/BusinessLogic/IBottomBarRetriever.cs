/*
 * Contract for getting the bottom bar as a VisualElement.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IBottomBarRetriever
    {
        VisualElement GetBottomBar();
    }
}
