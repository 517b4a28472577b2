/*
 * Collects the parts of an outgoing email message: to, cc and bcc address lists, attachments,
 * subject and body. The three address lists and the attachment list are created once in the
 * constructor and never replaced, and the Add methods only append to them. The public list
 * properties hand out those same lists, so changes made through a property and through an Add
 * method land in one place. Nothing is validated or de-duplicated.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public class Email
    {
        private readonly List<string> toList;
        private readonly List<string> ccList;
        private readonly List<string> bccList;
        private readonly List<FileAttachment> fileAttachments;

        public List<string> Recipients => toList;
        public List<string> CcRecipients => ccList;
        public List<string> BccRecipients => bccList;
        public List<FileAttachment> FileAttachments => fileAttachments;
        public string Subject { get; set; }
        public string Body { get; set; }

        public Email()
        {
            toList = new List<string>();
            ccList = new List<string>();
            bccList = new List<string>();
            fileAttachments = new List<FileAttachment>();
        }

        public void AddRecipient(
            string email)
        {
            toList.Add(email);
        }

        public void AddRecipients(
            IEnumerable<string> emails)
        {
            // Copies the sequence into an array and forwards it to the params overload; a null
            // sequence makes ToArray throw ArgumentNullException.
            this.AddRecipients(emails.ToArray());
        }

        public void AddRecipients(
            params string[] emails)
        {
            toList.AddRange(emails);
        }

        public void AddCcRecipient(
            string email)
        {
            ccList.Add(email);
        }

        public void AddCcRecipients(
            params string[] emails)
        {
            ccList.AddRange(emails);
        }

        public void AddBccRecipient(
            string email)
        {
            bccList.Add(email);
        }

        public void AddBccRecipients(
            params string[] emails)
        {
            bccList.AddRange(emails);
        }

        public void AddAttachment(
            string path,
            string contentType)
        {
            // The arguments are passed as (contentType, path), the reverse of this method's
            // parameter order.
            var fileAttachment = new FileAttachment(contentType, path);

            AddAttachment(fileAttachment);
        }

        public void AddAttachment(
            FileAttachment fileAttachment)
        {
            fileAttachments.Add(fileAttachment);
        }

        public void AddAttachments(
            params FileAttachment[] fileAttachments)
        {
            this.fileAttachments.AddRange(fileAttachments);
        }
    }
}
