namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    /// <summary>
    /// Platform in use; None when neither Android nor iOS.
    /// </summary>
    public enum Platform
    {
        Android,
        iOS,
        None
    }
}
