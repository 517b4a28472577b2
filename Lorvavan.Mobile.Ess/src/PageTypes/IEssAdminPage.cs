namespace Lorvavan.Mobile.Ess.PageTypes
{
    /// <summary>
    /// Marker with no members; pages that carry it get the admin bar colours.
    /// </summary>
    public interface IEssAdminPage
    { }
}
