/*
 * Reads an array element with wrap-around indexing, and returns default(T) when the array is null
 * or empty.
 */
using System;
using Lorvavan.Mobile.Bcl.Extensions;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class ArrayExtensions
    {
        public static T SafeGetAtIndex<T>(this Array array, int requestedIndex)
        {
            if (array == null || array.Length == 0)
                return default(T);

            // C# remainder keeps the sign of the dividend. With length 3, index -1 gives -1, which
            // is shifted to 2, and index 4 gives 1.
            var safeIndex = requestedIndex % array.Length;
            if (safeIndex < 0)
                safeIndex += array.Length;
            return (T) array.GetValue(safeIndex);
        }
    }
}
