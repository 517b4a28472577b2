namespace Lorvavan.Mobile.Models.Ui
{
    /// <summary>
    /// Result of checking connectivity: no network at all, a network but no API answer, or
    /// connected; Unknown when the cause is not known.
    /// </summary>
    public enum ApiConnectionState
    {
        NoInternetConnection,
        ApiDown,
        Connected,
        Unknown
    }
}
