/*
 * Returns the Xamarin.Forms experimental feature names to enable, as a new array on each call.
 */
namespace Lorvavan.Mobile.Ess.Constants
{
    public static class XamarinExperimentalFlags
    {
        public static string[] GetXamarinFormsExperimentalFlagsToEnable() => new[]
        {
            "AppTheme_Experimental",
            "Shapes_Experimental",
            "SwipeView_Experimental"
        };
    }
}
