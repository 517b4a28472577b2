/*
 * Pairs a test of whether a schedule needs a pending punch action with the async call that carries
 * it out for that schedule at a device Location. Both delegates are set once by the constructor
 * and are read-only to callers.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Models.Ui
{
    public class PendingPunchActionTuple
    {
        public Func<MySchedule, bool> IsPendingPunchActionRequiredFunc { get; private set; }
        public Func<MySchedule, Location, Task<CommonResponse<MySchedulePunchActionResponse>>> PendingPunchActionTask { get; private set; }

        public PendingPunchActionTuple(Func<MySchedule, bool> isPendingPunchActionRequiredFunc,
            Func<MySchedule, Location, Task<CommonResponse<MySchedulePunchActionResponse>>> pendingPunchActionTask)
        {
            IsPendingPunchActionRequiredFunc = isPendingPunchActionRequiredFunc;
            PendingPunchActionTask = pendingPunchActionTask;
        }
    }
}
