/*
 * Returns the local clock time and formats a time as year-month-day hour:minute:second on a
 * 24-hour clock.
 */
using System;

namespace Lanravia
{
    public static class TimeHelper
    {
        /// <summary>
        /// 当前时间
        /// </summary>
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        public static string FormatTime(DateTime time)
        {
            // HH uses a 24-hour clock, so 1:05:09 PM prints as 13:05:09.
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
