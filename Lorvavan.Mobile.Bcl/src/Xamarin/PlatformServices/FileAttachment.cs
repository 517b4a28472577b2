/*
 * Value object for an email attachment that pairs a content type with a file path and compares by
 * both.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
	/// <summary>
	/// Class will house email attachments
	/// </summary>
	public class FileAttachment
	{
		public FileAttachment() { }
		/// <summary>
		/// Arguments are the content type, then the path.
		/// </summary>
		public FileAttachment(string ct, string fp) { this.ContentType = ct; this.FilePath = fp; }
		public string ContentType { get; set; }
		public string FilePath { get; set; }

		#region Overrides

		public override bool Equals(object obj)
		{
			// String == compares ordinally and case-sensitively, and two null values count as
			// equal.
			return obj is FileAttachment fileAttachment &&
					ContentType == fileAttachment.ContentType &&
					FilePath == fileAttachment.FilePath;
		}

		public override int GetHashCode()
		{
			// Built from the same two fields as Equals, so equal attachments hash alike; a null
			// string contributes 0.
			int hashCode = 813311558;
			hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.ContentType);
			hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.FilePath);
			return hashCode;
		}

		#endregion
	}
}
