/*
 * Contract that saves a pay stub from a source path, named from a check date or given directly,
 * and returns success.
 */
using System;

namespace Lorvavan.Mobile.Ess.FileSystem
{
    public interface IPayStubSaver
    {
        string GetPayStubFilename(DateTime checkDate);
        bool SavePayStub(string sourceFilePath, DateTime checkDate);
        bool SavePayStub(string sourceFilePath, string newFilename);
    }
}
