using System;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Scheduling
{
    /// <summary>How often a schedule repeats.</summary>
    public enum ScheduleRecurrence
    {
        Once,
        Daily,
        Weekly
    }

    /// <summary>
    /// A time plan for a background run (the user settings keep it XML-serialized): a start time
    /// and how often it repeats.
    /// </summary>
    [Serializable]
    public class Schedule
    {
        public DateTime Start { get; set; }

        public ScheduleRecurrence Recurrence { get; set; }

        /// <summary>
        /// The first run at or after <paramref name="now"/>; a one-time schedule gives its start,
        /// which may lie in the past.
        /// </summary>
        public DateTime GetNextExecutionDateTime(DateTime now)
        {
            if (Recurrence == ScheduleRecurrence.Once || Start >= now)
            {
                return Start;
            }
            TimeSpan period = TimeSpan.FromDays(Recurrence == ScheduleRecurrence.Daily ? 1 : 7);
            long periods = (long)Math.Ceiling((now - Start).Ticks / (double)period.Ticks);
            return Start + TimeSpan.FromTicks(period.Ticks * periods);
        }

        /// <summary>Schedules are the same plan when start and recurrence agree (the settings hand out fresh copies).</summary>
        public override bool Equals(object obj) => obj is Schedule other && other.Start == Start && other.Recurrence == Recurrence;

        public override int GetHashCode() => Start.GetHashCode() ^ (int)Recurrence;

        public static bool operator ==(Schedule a, Schedule b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));

        public static bool operator !=(Schedule a, Schedule b) => !(a == b);
    }
}
