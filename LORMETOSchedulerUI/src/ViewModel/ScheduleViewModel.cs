using System;
using System.Collections.Generic;
using System.Linq;

namespace LORMETOSchedulerUI.ViewModel
{
    /// <summary>
    /// The schedule page: start date and time, recurrence, and how the task logs on.
    /// </summary>
    public class ScheduleViewModel
    {
        public ScheduleViewModel()
        {
            // The default start is the next full hour, so it is never in the past.
            DateTime nextHour = DateTime.Today.AddHours(DateTime.Now.Hour + 1);
            DateTime = nextHour;
            Time = nextHour;
            WeekDayIndex = -1;
            MonthDayIndex = -1;
        }

        /// <summary>
        /// Start date; only its date part is used.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Start time; only its time of day is used.
        /// </summary>
        public DateTime Time { get; set; }

        public bool OneTime { get; set; }

        public bool Daily { get; set; }

        public bool Weekly { get; set; }

        public bool Monthly { get; set; }

        /// <summary>
        /// Day names from Sunday, in the order of DayOfWeek.
        /// </summary>
        public List<string> WeekDays
        {
            get { return Enum.GetNames(typeof(DayOfWeek)).ToList(); }
        }

        /// <summary>
        /// Days of the month, 1 to 31.
        /// </summary>
        public List<int> MonthDays
        {
            get { return Enumerable.Range(1, 31).ToList(); }
        }

        /// <summary>
        /// Index into WeekDays; -1 when none is chosen.
        /// </summary>
        public int WeekDayIndex { get; set; }

        /// <summary>
        /// Index into MonthDays (day - 1); -1 when none is chosen.
        /// </summary>
        public int MonthDayIndex { get; set; }

        /// <summary>
        /// True when the task runs whether the user is logged on or not, which needs the password.
        /// </summary>
        public bool RequirePassword { get; set; }
    }
}
