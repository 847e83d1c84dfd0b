namespace CALVILIO.Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The same instant without its milliseconds and ticks below the second; the kind stays.
        /// </summary>
        public static DateTime TruncToSeconds(this DateTime date)
        {
            return new DateTime(date.Ticks - date.Ticks % TimeSpan.TicksPerSecond, date.Kind);
        }
    }
}
