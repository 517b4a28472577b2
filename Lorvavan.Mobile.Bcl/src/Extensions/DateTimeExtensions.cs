/*
 * Formats one DateTime with several format strings and joins the results with single spaces. The
 * string overload splits a comma-separated list and passes it to the array overload. Both
 * overloads fall back to the default ToString() on null, empty or incomplete input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class DateTimeExtensions
    {
        public static string ApplyMultipleStringFormats(this DateTime dateTime, string formatString)
        {
            if (string.IsNullOrEmpty(formatString))
                return dateTime.ToString();

            // Example: "dd MMM, HH:mm" splits into "dd MMM" and " HH:mm", and the leading space is
            // trimmed before use.
            var formats = formatString.Split(',');
            return dateTime.ApplyMultipleStringFormats(formats);
        }

        public static string ApplyMultipleStringFormats(this DateTime dateTime, params string[] formats)
        {
            if (formats == null)
                return dateTime.ToString();

            if (!formats.Any())
                return dateTime.ToString();

            // One empty entry, such as the one a trailing comma in "HH:mm," produces, makes the
            // whole call return ToString() instead of skipping that entry.
            bool allFormatsContainText = formats.All(f => !string.IsNullOrEmpty(f));
            if (!allFormatsContainText)
                return dateTime.ToString();

            var stringsList = new List<string>();
            foreach (var format in formats)
            {
                var formatTextPrepared = format.Trim();
                string timeString = dateTime.ToString(formatTextPrepared);
                stringsList.Add(timeString);
            }

            // The example above yields the day and month, one space, then the hours and minutes.
            string finalReturnString = string.Join(" ", stringsList);
            return finalReturnString;
        }
    }
}
