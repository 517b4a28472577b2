/*
 * Parses GUID strings without throwing and tests nullable GUIDs for absence.
 */
using System;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class GuidExtensions
    {
        public static Guid SafeParse(string guidString)
        {
            var successful = Guid.TryParse(guidString, out var guid);
            // A failed parse returns Guid.Empty, so a bad string and the all-zero GUID look the
            // same to the caller. SafeParseNullable keeps the two apart by returning null.
            return successful ? guid : Guid.Empty;
        }

        public static Guid? SafeParseNullable(this string guidString)
        {
            var successful = Guid.TryParse(guidString, out var guid);
            return successful ? guid : (Guid?) null;
        }

        public static bool IsNullOrEmpty(this Guid? guid)
        {
            // Treats both null and Guid.Empty as empty.
            return !guid.HasValue || guid == Guid.Empty;
        }
    }
}
