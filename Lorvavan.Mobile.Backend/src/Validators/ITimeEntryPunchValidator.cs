/*
 * Contract with Boolean checks for punching in and out and starting or ending a meal on a
 * MyTimeEntry rather than a schedule.
 */
using System;


using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Ui;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface ITimeEntryPunchValidator
    {
        Boolean CanPunchIn(MyTimeEntry myTimeEntry);
        Boolean CanPunchOut(MyTimeEntry myTimeEntry);
        Boolean CanStartMeal(MyTimeEntry myTimeEntry);
        Boolean CanEndMeal(MyTimeEntry myTimeEntry);
    }
}
