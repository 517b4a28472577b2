/*
 * Maps the current platform, asked from the platform retriever on each call, to one of two fixed
 * app store links. Android and iOS each get their own constant, and any other Platform value makes
 * GetStoreLink throw NotSupportedException naming that value, so supporting a new platform needs a
 * new case in the switch.
 */
using System;

using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public class AppStoreLinkRetriever : IAppStoreLinkRetriever
    {
        private const String ANDROID_LINK = "https://play.google.com/store/apps/details?id=com.example.mobile";
        private const String IOS_LINK     = "https://apps.apple.com/app/id0000000000";


        readonly IPlatformRetriever platformRetriever;
        readonly ILogger            logger;


        public AppStoreLinkRetriever(IPlatformRetriever pr,
                                     ILogger            l)
        {
            this.platformRetriever = pr;
            this.logger            = l;
        }


        public String GetStoreLink()
        {
            logger.LogEmptyTrace();

            Platform platform = this.platformRetriever.GetPlatform();
            switch (platform)
            {
                case Platform.Android: return ANDROID_LINK;
                case Platform.iOS:     return IOS_LINK;
                default:               throw new NotSupportedException($"Unhandled platform {platform}");
            }
        }
    }
}
