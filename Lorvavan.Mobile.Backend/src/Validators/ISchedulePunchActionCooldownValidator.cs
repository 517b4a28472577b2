/*
 * Contract exposing a cooldown TimeSpan and a check of whether it has passed for a schedule.
 */
using System;

using Lorvavan.Mobile.Models.Ui;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface ISchedulePunchActionCooldownValidator
    {
        TimeSpan CooldownTime { get; }

        Boolean CheckHasCooldownTimePassed(ObservableMySchedule schedule);
    }
}
