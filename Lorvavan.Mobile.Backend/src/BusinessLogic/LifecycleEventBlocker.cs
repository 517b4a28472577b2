/*
 * Holds flags that tell callers whether startup, sleep and resume steps should be skipped, plus
 * two sets of page keys whose loading or unloading events are blocked. Callers set a block before
 * the work they want suppressed, query it when the event fires, and unblock afterwards; the class
 * itself only records state and traces each call. Nothing is counted, so two Block calls are
 * undone by a single Unblock.
 */
using System;
using System.Collections.Generic;

using Lorvavan.Mobile.Bcl.Logging;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public class LifecycleEventBlocker : ILifecycleEventBlocker
    {
        readonly ILogger           logger;
        /// <summary>
        /// Page keys are compared with the default string comparer, so keys that differ only in
        /// case are separate entries.
        /// </summary>
        readonly HashSet<String>   loadingEventBlockedHashSet;
        readonly HashSet<String>   unloadingEventBlockedHashSet;


        /// <summary>
        /// All three flags start false in the constructor and change only through their matching
        /// Block and Unblock methods.
        /// </summary>
        public Boolean IsStartupBlocked { get; private set; }
        public Boolean IsSleepBlocked { get; private set; }
        public Boolean IsResumeBlocked { get; private set; }


        public LifecycleEventBlocker(ILogger l)
        {
            this.logger  = l;
            this.loadingEventBlockedHashSet   = new HashSet<String>();
            this.unloadingEventBlockedHashSet = new HashSet<String>();

            this.IsStartupBlocked = false;
            this.IsSleepBlocked = false;
            this.IsResumeBlocked = false;
        }


        public void BlockStartupSteps()
        {
            logger.LogEmptyTrace();

            this.IsStartupBlocked = true;
        }


        public void UnblockStartupSteps()
        {
            logger.LogEmptyTrace();

            this.IsStartupBlocked = false;
        }


        public void BlockSleepSteps()
        {
            logger.LogEmptyTrace();

            this.IsSleepBlocked = true;
        }


        public void UnblockSleepSteps()
        {
            logger.LogEmptyTrace();

            this.IsSleepBlocked = false;
        }


        public void BlockResumeSteps()
        {
            logger.LogEmptyTrace();

            this.IsResumeBlocked = true;
        }


        public void UnblockResumeSteps()
        {
            logger.LogEmptyTrace();

            this.IsResumeBlocked = false;
        }


        public Boolean CheckIsLoadingEventBlocked(String pageKey)
        {
            Boolean isBlocked = this.loadingEventBlockedHashSet.Contains(pageKey);

            logger.LogTrace($"{pageKey}: {isBlocked}");

            return isBlocked;
        }


        public void BlockLoadingEvent(String pageKey)
        {
            logger.LogTrace(pageKey);

            // Adding a key that is already present leaves the set unchanged, so repeated blocks of
            // the same page are harmless.
            this.loadingEventBlockedHashSet.Add(pageKey);
        }


        public void UnblockLoadingEvent(String pageKey)
        {
            logger.LogTrace(pageKey);

            // Removing a key that was never blocked is a no-op rather than an error.
            this.loadingEventBlockedHashSet.Remove(pageKey);
        }


        public Boolean CheckIsUnloadingEventBlocked(String pageKey)
        {
            Boolean isBlocked = this.unloadingEventBlockedHashSet.Contains(pageKey);

            logger.LogTrace($"{pageKey}: {isBlocked}");

            return isBlocked;
        }


        public void BlockUnloadingEvent(String pageKey)
        {
            logger.LogTrace(pageKey);

            this.unloadingEventBlockedHashSet.Add(pageKey);
        }


        public void UnblockUnloadingEvent(String pageKey)
        {
            logger.LogTrace(pageKey);

            this.unloadingEventBlockedHashSet.Remove(pageKey);
        }
    }
}
