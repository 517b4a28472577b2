/*
 * Contract with one asynchronous, parameterless method that signs the user out.
 */
using System.Threading.Tasks;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public interface ISignOutHandler
    {
        Task SignUserOutAsync();
    }
}
