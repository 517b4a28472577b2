/*
 * Turns the library's Email message into an Essentials EmailMessage and opens the platform
 * composer with it, reporting the outcome as a boolean.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using static Xamarin.Essentials.Email;
using EmailMessage = Xamarin.Essentials.EmailMessage;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
	public class EmailSender : IEmailSender
	{
		#region private methods

		private EmailMessage BuildEmail(Email message)
		{
			// Recipient lists pass through unchanged, and each FileAttachment becomes an
			// EmailAttachment with the path first and the content type second, the reverse of
			// FileAttachment's constructor order; a null FileAttachments makes Select throw.
			EmailMessage email = new EmailMessage
			{
				Subject = message.Subject,
				Body = message.Body,
				To = message.Recipients,
				Cc = message.CcRecipients,
				Bcc = message.BccRecipients,
				Attachments = message.FileAttachments.Select(fa => new global::Xamarin.Essentials.EmailAttachment(fa.FilePath, fa.ContentType)).ToList()
			};

			return email;
		}

		#endregion

		public async Task<bool> SendEmailAsync(Email message)
		{
			// Any exception, from building or from composing, yields false; true only means
			// ComposeAsync completed without throwing.
			try
			{
				EmailMessage email = BuildEmail(message);
				await ComposeAsync(email);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
