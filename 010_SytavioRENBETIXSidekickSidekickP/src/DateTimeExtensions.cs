using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Extension methods for DateTime
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Get left days between two dates
        /// </summary>
        public static TimeSpan GetLeftDays(this DateTime datetime, DateTime otherdatetime)
        {
            // Times are dropped, so the span is a whole number of days and is positive when
            // datetime is the later day. For example, 23:59 and 00:01 the next day give one day
            // although they are two minutes apart. DateTimeKind is not kept.
            DateTime datetimeat0h = new DateTime(datetime.Year, datetime.Month, datetime.Day, 0, 0, 0);
            DateTime otherdatetimeat0h = otherdatetime;
            otherdatetimeat0h = new DateTime(otherdatetimeat0h.Year, otherdatetimeat0h.Month, otherdatetimeat0h.Day, 0, 0, 0);
            return datetimeat0h.Subtract(otherdatetimeat0h);
        }

        /// <summary>
        /// Method to determine whether a datetime variable is within the specified interval
        /// </summary>
        /// <param name="input">The datetime variable to check</param>
        /// <param name="date1">One end of the interval</param>
        /// <param name="date2">The other end of the interval</param>
        /// <returns>True if the datetime variable is within the specified interval, false otherwise</returns>
        public static bool IsBetween(this DateTime input, DateTime date1, DateTime date2)
        {
            // Both ends are inclusive. date1 must not be later than date2, or no input can match.
            return (input >= date1 && input <= date2);
        }
    }
}
