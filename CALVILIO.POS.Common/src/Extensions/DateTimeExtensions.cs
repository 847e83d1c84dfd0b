/*
 * Computes calendar boundaries for a date: week (Monday to Sunday), month, year and day. It also
 * does a strict between test. The start values are at midnight, and results built with new
 * DateTime get Kind Unspecified.
 */
using System;

namespace CALVILIO.POS.Common.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime StartOfWeek(this DateTime date)
        {
            // DayOfWeek numbers Sunday as 0. Sunday gives -1, which becomes 6, so Sunday maps back
            // to the preceding Monday. Wednesday gives 3-1 = 2 days back.
            int diff = (int)date.DayOfWeek - 1;
            if (diff < 0)
            {
                diff += 7;
            }

            // Date drops the time of day, so the result is Monday at midnight.
            return date.Date.AddDays(-1 * diff);
        }

        public static DateTime EndOfWeek(this DateTime date)
        {
            // Returns Sunday at midnight, not the end of that day.
            return StartOfWeek(date).AddDays(6);
        }

        public static DateTime StartOfYear(this DateTime date)
        {
            return new DateTime(date.Year, 1, 1);
        }

        public static DateTime EndOfYear(this DateTime date)
        {
            return new DateTime(date.Year, 12, 31);
        }

        public static DateTime StartOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime EndOfMonth(this DateTime date)
        {
            // Moves to the first of the next month, then steps back one day. For February in a
            // leap year, 1 March minus a day gives the 29th. The result is at midnight.
            DateTime result = StartOfMonth(date);
            result = result.AddMonths(1);
            return result.AddDays(-1);
        }

        public static DateTime BegindOfDay(this DateTime date)
        {
            return date.Date;
        }

        public static DateTime EndOfDay(this DateTime date)
        {
            // Next midnight minus one second, so the result is 23:59:59 with a zero fraction.
            DateTime result = BegindOfDay(date);
            result = result.AddDays(1);
            return result.AddSeconds(-1);
        }

        /// <summary>
        /// Returns whether the DateTime is between date1 and date2 exclusive.
        /// If you need inclusive use >= or &lt;=
        /// </summary>
        public static bool IsBetween(this DateTime date, DateTime date1, DateTime date2)
        {
            // Both bounds are excluded, so a date equal to date1 or date2 returns false.
            return date > date1 && date < date2;
        }
    }
}
