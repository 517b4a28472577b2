/*
 * A break interval with optional start and end times, treated as a value: Equals and GetHashCode
 * both use exactly these two fields.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class Break
    {
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }

        public override bool Equals(object obj)
        {
            return obj is Break @break &&
                   EqualityComparer<DateTime?>.Default.Equals(StartTime, @break.StartTime) &&
                   EqualityComparer<DateTime?>.Default.Equals(EndTime, @break.EndTime);
        }

        /// <summary>
        /// A null start or end adds 0 to the hash, so every break with both times null hashes to
        /// the same value, derived from the seed alone.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -445957783;
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(StartTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(EndTime);
            return hashCode;
        }
    }
}
