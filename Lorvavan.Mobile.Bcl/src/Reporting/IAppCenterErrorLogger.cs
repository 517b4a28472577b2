/*
 * Reports an exception, either alone or with string properties given as one key and value or as a
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Reporting
{
    public interface IAppCenterErrorLogger
    {
        void LogError(Exception exception);

        void LogError(Exception exception, string propertyKey, string propertyValue);

        void LogError(Exception exception, IDictionary<string, string> properties);
    }
}
