/*
 * Contract with seven Boolean checks on an ObservableMySchedule for punching in and out, starting
 * and ending a meal, adding a break, and starting or ending a given ObservableBreak.
 */
using System;

using Lorvavan.Mobile.Models.Ui;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface ISchedulePunchValidator
    {
        Boolean CanPunchIn(ObservableMySchedule schedule);
        Boolean CanPunchOut(ObservableMySchedule schedule);
        Boolean CanStartMeal(ObservableMySchedule schedule);
        Boolean CanEndMeal(ObservableMySchedule schedule);
        Boolean CanAddBreak(ObservableMySchedule schedule);
        Boolean CanStartBreak(ObservableMySchedule schedule, ObservableBreak @break);
        Boolean CanEndBreak(ObservableMySchedule schedule, ObservableBreak @break);
    }
}
