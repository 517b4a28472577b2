/*
 * Formats and unformats numeric text for one culture fixed at construction. ApplyFormatting turns
 * plain digit strings into formatted ones using a caller-supplied composite format.
 * RemoveFormatting turns grouped or surrounded numbers back into the culture's plain ToString
 * form. Both build their regular expressions from the culture's separators on each call.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Lorvavan.Mobile.Bcl.Text {

    /// <summary>
    /// https://codereview.stackexchange.com/questions/49686/formatting-culture-aware-numeric-strings
    /// </summary>
    public class NumericStringFormatter {

        private readonly CultureInfo culture;

        public NumericStringFormatter(string cultureString) : this( new CultureInfo( cultureString ) ) {
        }
        public NumericStringFormatter( CultureInfo ci ) {
            culture = ci;
        }

        private string BuildIsNumberRegularExpression() {
            string sep = culture.NumberFormat.NumberDecimalSeparator;
            // With "." as the decimal separator this yields ^\d+\.?\d*$. That matches "12", "12."
            // and "12.5", but not "-3", ".5" or "1,000".
            string searchedNumberPattern = @"^\d+\" + sep + "?" + @"\d*$";

            return searchedNumberPattern;
        }
        private string BuildIsFormattedNumberRegularExpression() {
            string negativeSignCultureString = culture.NumberFormat.NegativeSign;
            string groupSeparator = culture.NumberFormat.CurrencyGroupSeparator;
            string decimalSeparator = culture.NumberFormat.CurrencyDecimalSeparator;
            // Uses the currency separators and is not anchored, so Regex.Match takes the first
            // number found anywhere in the text. In en-US, "Total: -1,234.50" yields "-1,234.50".
            string searchedFormattedNumberPattern = negativeSignCultureString + @"?\d{1,3}(\" + groupSeparator + @"\d{3})*(\" + decimalSeparator + @"\d+)?";

            return searchedFormattedNumberPattern;
        }

        private Match MatchAgainstIsNumberRegex( string text ) {
            string searchedNumberPattern = BuildIsNumberRegularExpression();
            Match match = Regex.Match( text, searchedNumberPattern );

            return match;
        }
        private Match MatchAgainstIsFormattedNumberRegex(string text) {
            string searchedFormattedNumberPattern = BuildIsFormattedNumberRegularExpression();
            Match match = Regex.Match( text, searchedFormattedNumberPattern );

            return match;
        }

        public string ApplyFormatting( string originalText, string format ) {
            Match match = MatchAgainstIsNumberRegex( originalText );

            if(!match.Success) {
                return originalText;
            }

            // Example in en-US: "1234.5" with format "{0:N2}" gives "1,234.50". Text that did not
            // match was already returned unchanged above.
            double number = Convert.ToDouble( originalText, culture );
            string formattedText = String.Format( culture, format, number );

            return formattedText;
        }
        public string RemoveFormatting( string originalText ) {
            double o;

            // TryParse here uses the current thread culture, not the formatter's culture, and any
            // text it accepts is returned unchanged.
            if ( double.TryParse( originalText, out o ) ) {
                return originalText;
            }

            Match match = MatchAgainstIsFormattedNumberRegex( originalText );

            if ( !match.Success ) {
                return originalText;
            }

            // Only the matched part survives. In en-US, "Total: 1,234.50" fails TryParse, matches
            // "1,234.50" and becomes "1234.5".
            return Convert.ToDouble( match.Value, culture ).ToString(culture);
        }
    }
}
