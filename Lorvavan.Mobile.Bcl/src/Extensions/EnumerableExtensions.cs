/*
 * Reports whether a non-generic sequence is null or yields no element, pulling at most its first
 * element to decide.
 */
using System.Collections;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty(this IEnumerable enumerable)
        {
            if (enumerable == null)
                return true;

            var iterator = enumerable.GetEnumerator();
            bool hasValue = iterator.MoveNext();
            return !hasValue;
        }
    }
}
