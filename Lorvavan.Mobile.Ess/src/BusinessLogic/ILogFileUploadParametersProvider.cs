using System.Threading.Tasks;
using Lorvavan.Common.Mobile.Models.ApiParameters;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public interface ILogFileUploadParametersProvider
	{
		/// <summary>
		/// Everything an issue report sends except the user's message: app, device, user, the last
		/// log file and a screenshot of the current screen.
		/// </summary>
		Task<LogFileUploadParameters> GetLogFileUploadParametersAsync();
	}
}
