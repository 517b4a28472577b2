/*
 * Helpers for walking and reporting exception chains. Flatten follows InnerException links into a
 * list, ListToString renders such a list as numbered text blocks, and GetFirstLegitimateException
 * picks out the first inner exception of an AggregateException.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class ExceptionExtensions
    {
        public static List<Exception> Flatten(this Exception ex)
        {
            if (ex == null) return new List<Exception>();
            var exceptions = new List<Exception>();

            // Walks only the InnerException chain, outermost first, so an AggregateException
            // contributes just its first inner exception. For example, A wrapping B wrapping C
            // gives [A, B, C].
            var current = ex;
            do
            {
                exceptions.Add(current);
                current = current.InnerException;
            } while (current != null);

            return exceptions;
        }

        public static void PrintToConsole(this List<Exception> exceptions)
        {
            var listString = ListToString(exceptions);
        }

        public static string ListToString(this List<Exception> exceptions)
        {
            if (exceptions.IsNullOrEmpty()) return "EMPTY LIST OF EXCEPTIONS";
            var sb = new StringBuilder();

            // The N0 format groups thousands, so under an English culture a count of 1200 prints
            // as 1,200.
            sb.AppendLine($"Exceptions caught: {exceptions.Count:N0}");
            for (var index = 0; index < exceptions.Count; index++)
            {
                var exception = exceptions[index];
                // Numbering starts at 1, to match the count line above.
                sb.AppendLine($"Exception {index + 1}: {exception.GetType().Name} caught");
                sb.AppendLine("Message: " + exception.Message);
                sb.AppendLine("Stack Trace:\n" + exception.StackTrace);
                sb.AppendLine("----------");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Flatten already unwraps nested AggregateExceptions, so the recursion only runs if one
        /// survives; without one, the first inner exception is returned.
        /// </summary>
        public static Exception GetFirstLegitimateException(this AggregateException aggregateException)
        {
            // This calls AggregateException's own Flatten, because an instance method takes
            // precedence over the extension above. When there are no inner exceptions, the loop
            // never runs and null is returned.
            var flatExceptions = aggregateException.Flatten();
            foreach (var exception in flatExceptions.InnerExceptions)
            {
                if (exception is AggregateException aggregateExceptionChild)
                    return GetFirstLegitimateException(aggregateExceptionChild);
                return exception;
            }

            return null;
        }
    }
}
