using System.Text.RegularExpressions;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public class PasswordObfuscator : IPasswordObfuscator
    {
        /// <summary>
        /// Masks whatever follows "password=" or "password":" up to a closing quote, whitespace or the
        /// end of the text. A null input makes Regex.Replace throw.
        /// </summary>
        public string ObfuscatePassword(string @string)
        {
            string result = Regex.Replace(@string, "([P|p]assword)(\":\"|=)([^\"\\s]*)(\"|\\s|$)",
                "$1$2****$4", RegexOptions.RightToLeft);
            return result;
        }
    }
}
