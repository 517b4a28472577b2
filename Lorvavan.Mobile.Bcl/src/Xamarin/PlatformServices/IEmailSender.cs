/*
 * Contract sending an Email asynchronously and reporting the outcome as a bool.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IEmailSender
    {
        Task<bool> SendEmailAsync(Email message);
    }
}
