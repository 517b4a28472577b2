/*
 * Contract for switching off lifecycle work: three Boolean flags with block and unblock pairs for
 * startup, sleep and resume, plus check, block and unblock methods that do the same per page key
 * for loading and unloading events.
 */
using System;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public interface ILifecycleEventBlocker
    {
        Boolean IsStartupBlocked { get; }
        Boolean IsSleepBlocked { get; }
        Boolean IsResumeBlocked { get; }

        void BlockStartupSteps();
        void UnblockStartupSteps();

        void BlockSleepSteps();
        void UnblockSleepSteps();

        void BlockResumeSteps();
        void UnblockResumeSteps();

        Boolean CheckIsLoadingEventBlocked(String pageKey);

        void BlockLoadingEvent(String pageKey);
        void UnblockLoadingEvent(String pageKey);

        Boolean CheckIsUnloadingEventBlocked(String pageKey);

        void BlockUnloadingEvent(String pageKey);
        void UnblockUnloadingEvent(String pageKey);
    }
}
