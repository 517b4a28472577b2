/*
 * An empty marker interface; a page opts in by implementing it.
 */
namespace Lorvavan.Mobile.Ess.PageTypes
{
    public interface IEssUserPage
    { }
}
