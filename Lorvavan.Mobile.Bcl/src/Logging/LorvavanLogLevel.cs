/*
 * Orders log levels from Trace (0) to Fatal (5), so severities can be compared by their underlying
 * int values.
 */
namespace Lorvavan.Mobile.Bcl.Logging
{
    public enum LorvavanLogLevel
    {
        Trace,
        Debug,
        Info,
        Warning,
        Error,
        Fatal
    }
}
