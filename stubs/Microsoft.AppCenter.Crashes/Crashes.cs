// Stand-in for Microsoft.AppCenter.Crashes: records the errors that would be sent to App Center, with the attachments the app gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    public class ErrorReport
    {
        public ErrorReport(Exception exception)
        {
            Id = Guid.NewGuid().ToString();
            Exception = exception;
        }

        public string Id { get; }
        public Exception Exception { get; }
    }

    public class ErrorAttachmentLog
    {
        public byte[] Data { get; private set; }
        public string FileName { get; private set; }
        public string ContentType { get; private set; }

        public static ErrorAttachmentLog AttachmentWithBinary(byte[] data, string filename, string contentType) =>
            new ErrorAttachmentLog { Data = data, FileName = filename, ContentType = contentType };
    }

    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);

    public static class Crashes
    {
        /// <summary>Like the SDK, Crashes catches the app's unhandled exceptions.</summary>
        static Crashes()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => { if (e.ExceptionObject is Exception ex) ReportCrash(ex); };
        }

        /// <summary>Asked for the attachments of a crash report.</summary>
        public static GetErrorAttachmentsCallback GetErrorAttachments;

        /// <summary>Errors tracked since start, with their properties and attachments.</summary>
        public static List<(Exception Error, IDictionary<string, string> Properties, ErrorAttachmentLog[] Attachments)> TrackedErrors { get; } =
            new List<(Exception, IDictionary<string, string>, ErrorAttachmentLog[])>();

        public static Task<bool> IsEnabledAsync() => Task.FromResult(AppCenter.IsStarted(typeof(Crashes)));

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            if (!AppCenter.IsStarted(typeof(Crashes))) return;
            lock (TrackedErrors) TrackedErrors.Add((exception, properties, attachments));
            Console.WriteLine($"[appcenter] error: {exception.GetType().Name}: {exception.Message}");
        }

        /// <summary>The app crashed: the report is recorded with the attachments the app supplies for it.</summary>
        static void ReportCrash(Exception exception)
        {
            var report = new ErrorReport(exception);
            var attachments = GetErrorAttachments?.Invoke(report)?.ToArray() ?? new ErrorAttachmentLog[0];
            TrackError(exception, null, attachments);
        }
    }
}
