using System;

namespace PrineMex.Utilities
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The time cut down to a whole multiple of the span (TimeSpan.FromMinutes(1) drops the seconds); a zero span
        /// leaves it as it is.
        /// </summary>
        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero)
                return dateTime;
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }
    }
}
