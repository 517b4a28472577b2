/*
 * Gives an entity a readable and writable integer Id, which the T : IEntity constraints on the
 * repositories rely on.
 */
namespace Lorvavan.Mobile.Bcl.DataAccess
{
    public interface IEntity
    {
        int Id { get; set; }
    }
}
