/*
 * A bindable break with an optional start and end time. Each setter goes through MvvmLight's Set,
 * which stores the new value and raises PropertyChanged only when it differs from the current one.
 */
using System;
using GalaSoft.MvvmLight;

namespace Lorvavan.Mobile.Models.Ui
{
    public class ObservableBreak : ObservableObject
    {
        private DateTime? startTime;
        private DateTime? endTime;

        public DateTime? StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                Set(nameof(StartTime), ref startTime, value);
            }
        }

        public DateTime? EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                Set(nameof(EndTime), ref endTime, value);
            }
        }
    }
}
