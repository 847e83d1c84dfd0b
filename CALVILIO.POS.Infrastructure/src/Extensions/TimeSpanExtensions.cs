/*
 * Turns a TimeSpan into localized text such as "1 day, 2 hours and 3 minutes", leaving out parts
 * that are zero and ignoring milliseconds.
 */
using System;
using System.Linq;
using System.Text;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class TimeSpanExtensions
    {
        public static string ToHumanReadableString(this TimeSpan ts)
        {
            // Days, hours, minutes and seconds each get "s" added unless the count is exactly 1.
            // Parts that are zero are dropped, so a zero span gives "".
            var l = new[]
                {
                    new {Count = ts.Days, Name = Localize.Text(Res.Const.TIMESPAN_DAY)},
                    new {Count = ts.Hours, Name = Localize.Text(Res.Const.TIMESPAN_HOUR)},
                    new {Count = ts.Minutes, Name = Localize.Text(Res.Const.TIMESPAN_MINUTE)},
                    new {Count = ts.Seconds, Name = Localize.Text(Res.Const.TIMESPAN_SECOND)}
                }
                .Where(x => x.Count > 0)
                .Select(x => string.Format("{0} {1}{2}", x.Count, x.Name, x.Count == 1 ? "" : "s"));

            var withCommas = string.Join(", ", l.ToArray());
            // The last comma is replaced by a space and the localized Res.Common.AND text. The
            // space after it stays, so "1 day, 2 hours, 3 minutes" becomes "1 day, 2 hours and 3
            // minutes". With one part there is no comma and nothing is replaced.
            var lastComaIndex = withCommas.LastIndexOf(",");

            var sb = new StringBuilder();
            for (var i = 0; i < withCommas.Length; i++)
                sb.Append(i != lastComaIndex ? withCommas[i].ToString() : " " + Localize.Text(Res.Common.AND));

            return sb.ToString();
        }
    }
}
