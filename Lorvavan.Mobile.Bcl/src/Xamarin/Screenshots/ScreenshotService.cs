/*
 * Takes a screenshot through the injected IScreenshot and returns its contents as a byte array.
 * TakeScreenshotAsync first checks capture support with CheckCanTakeScreenshot, then calls
 * CaptureScreenshotAsync, then copies the result's stream into memory. CaptureScreenshotAsync
 * sends synchronous capture errors to both loggers and turns them into a null result. An empty
 * array is what callers get when no screenshot was produced.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace Lorvavan.Mobile.Bcl.Xamarin.Screenshots
{
    public class ScreenshotService : IScreenshotService
    {
        private readonly IAppCenterErrorLogger _appCenterErrorLogger;
        private readonly ILogger _logger;
        private readonly IScreenshot _screenshot;

        public ScreenshotService(
            IAppCenterErrorLogger appCenterErrorLogger,
            ILogger logger,
            IScreenshot screenshot)
        {
            _appCenterErrorLogger = appCenterErrorLogger;
            _logger = logger;
            _screenshot = screenshot;
        }

        /// <summary>
        /// Reads IsCaptureSupported afresh on each call instead of caching it, and logs the value
        /// at trace level.
        /// </summary>
        public bool CheckCanTakeScreenshot()
        {
            var canTakeScreenshot = _screenshot.IsCaptureSupported;

            _logger.LogTrace($"{nameof(canTakeScreenshot)}: {canTakeScreenshot}");

            return canTakeScreenshot;
        }

        /// <summary>
        /// Returns an empty array, never null, when capture is unsupported or fails.
        /// </summary>
        public async Task<byte[]> TakeScreenshotAsync()
        {
            _logger.LogEmptyTrace();

            var canTakeScreenshot = CheckCanTakeScreenshot();

            if (!canTakeScreenshot)
            {
                _logger.LogInfo("Skipping screenshot");

                return new byte[0];
            }

            // If the task returned by CaptureAsync faults, the exception is thrown from this await
            // and leaves TakeScreenshotAsync without being logged.
            var screenshotResult = await CaptureScreenshotAsync();

            if (screenshotResult == null)
                return new byte[0];

            // The copy is synchronous and the read stream is not disposed here.
            var screenshotMemoryStream = new MemoryStream();

            (await screenshotResult.OpenReadAsync()).CopyTo(screenshotMemoryStream);

            // ToArray copies the whole buffer whatever the stream's current position is, so the
            // stream does not need to be rewound after CopyTo.
            var screenshotData = screenshotMemoryStream.ToArray();

            // The N0 format adds group separators and no decimals: 1234567 prints as "1,234,567"
            // under an English culture.
            _logger.LogDebug($"Screenshot data size: {screenshotData.Length:N0} bytes");

            return screenshotData;
        }

        /// <summary>
        /// Catches only exceptions thrown synchronously by CaptureAsync; a fault in the returned
        /// task reaches the awaiting caller.
        /// </summary>
        private Task<ScreenshotResult> CaptureScreenshotAsync()
        {
            try
            {
                return _screenshot.CaptureAsync();
            }
            catch (Exception ex)
            {
                _appCenterErrorLogger.LogError(ex);
                _logger.LogError(ex);

                // The completed null result is what makes TakeScreenshotAsync return an empty
                // array instead of throwing.
                return Task.FromResult<ScreenshotResult>(null);
            }
        }
    }
}
