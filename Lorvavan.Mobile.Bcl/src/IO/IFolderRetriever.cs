/*
 * Returns the paths to an external folder and an internal folder as strings.
 */
namespace Lorvavan.Mobile.Bcl.IO
{
    public interface IFolderRetriever
    {
        string GetPathToExternalFolder();

        string GetPathToInternalFolder();
    }
}
