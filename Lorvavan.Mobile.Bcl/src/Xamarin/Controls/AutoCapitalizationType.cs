/*
 * Lists text auto-capitalization modes. Sentences is 0 and so is the default value.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public enum AutoCapitalizationType
    {
        Sentences,
        Words,
        All,
        None
    }
}
