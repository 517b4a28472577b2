// Stand-in for Xamarin.Essentials: Email, handed to the stand-in phone's mail app (recorded and told on the console).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class EmailAttachment
    {
        public EmailAttachment(string fullPath, string contentType)
        {
            FullPath = fullPath;
            ContentType = contentType;
        }

        public string FullPath { get; }
        public string ContentType { get; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public List<string> Cc { get; set; } = new List<string>();
        public List<string> Bcc { get; set; } = new List<string>();
        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public static class Email
    {
        /// <summary>
        /// Unlike Xamarin.Essentials, which opens the device's mail composer, this stub only stores
        /// and records the message and completes at once.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            lock (DeviceStandIn.SentEmails) DeviceStandIn.SentEmails.Add(message);
            DeviceStandIn.Record($"e-mail composed to {string.Join(", ", message.To ?? new List<string>())}: \"{message.Subject}\""
                + $" ({message.Attachments?.Count ?? 0} attachment(s): {string.Join(", ", (message.Attachments ?? new List<EmailAttachment>()).Select(a => a.FullPath))})");
            return Task.CompletedTask;
        }
    }
}
