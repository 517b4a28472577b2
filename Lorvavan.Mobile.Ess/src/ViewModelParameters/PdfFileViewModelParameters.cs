/*
 * Pairs a date with a file name as a view model parameter, and compares and hashes instances by
 * both values.
 */
using System;

namespace Lorvavan.Mobile.Ess.ViewModelParameters
{
    /// <summary>
    /// The pdf file view model parameters.
    /// </summary>
    public class PdfFileViewModelParameters
    {
        public DateTime CheckDate { get; set; }

        public string Filename { get; set; }

        public PdfFileViewModelParameters()
        {
        }

        /// <summary>
        /// The second argument is stored unchanged as Filename.
        /// </summary>
        public PdfFileViewModelParameters(DateTime checkDate, string filePath)
        {
            this.CheckDate = checkDate;
            this.Filename = filePath;
        }

        public override bool Equals(object obj)
        {
            var that = obj as PdfFileViewModelParameters;
            // DateTime equality compares ticks and ignores Kind, and string equality is ordinal
            // and case-sensitive, so two null file names match.
            return that != null && CheckDate == that.CheckDate && Filename == that.Filename;
        }

        public override int GetHashCode()
        {
            // Combines both fields, matching Equals, and a null Filename is allowed here.
            return HashCode.Combine(CheckDate, Filename);
        }
    }
}
