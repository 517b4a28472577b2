/*
 * Handles item-added events, passing the sender and a RepeaterViewItemAddedEventArgs.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public delegate void RepeaterViewItemAddedEventHandler(
        object sender,
        RepeaterViewItemAddedEventArgs args);
}
