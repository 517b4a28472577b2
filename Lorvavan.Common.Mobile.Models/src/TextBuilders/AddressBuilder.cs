/*
 * Joins address parts into a multi-line string, skipping null or empty parts and trimming off the
 * trailing line break.
 */
using System.Text;

namespace Lorvavan.Common.Mobile.Models.TextBuilders
{
    public static class AddressBuilder
    {
        public static string BuildAddress(string addressLine1, string addressLine2, string city, string state, string zipCode)
        {
            var output = new StringBuilder();

            if (string.IsNullOrEmpty(addressLine1) == false)
                output.AppendLine(addressLine1);

            if (string.IsNullOrEmpty(addressLine2) == false)
                output.AppendLine(addressLine2);

            // City, state and zip form one line only when all three are present; with the zip
            // missing, no city line appears even if city and state are set.
            if (string.IsNullOrEmpty(city) == false &&
                string.IsNullOrEmpty(state) == false &&
                string.IsNullOrEmpty(zipCode) == false)
                output.AppendLine($"{city}, {state} {zipCode}");

            return output.ToString().Trim();
        }
    }
}
