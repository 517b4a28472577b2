/*
 * Maps a string to a string with passwords obscured. The @ prefix lets the keyword string serve as
 * the parameter name.
 */
namespace Lorvavan.Mobile.Bcl.Logging
{
    public interface IPasswordObfuscator
    {
        string ObfuscatePassword(string @string);
    }
}
