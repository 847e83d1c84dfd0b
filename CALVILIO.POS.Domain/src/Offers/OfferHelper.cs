/*
 * Builds a one-line schedule label from seven day flags and a start and end time, using localized
 * day names joined by commas.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Domain.Offers
{
    /// <summary>
    /// Texts shown for offers in lists.
    /// </summary>
    public static class OfferHelper
    {
        /// <summary>
        /// The days the schedule holds, comma separated, then its hours: "Lunes, Martes 08:00 - 14:00".
        /// </summary>
        public static string GetScheduleDescription(bool monday, bool tuesday, bool wednesday, bool thursday, bool friday, bool saturday, bool sunday, DateTime startTime, DateTime endTime)
        {
            var days = new List<string>();
            // Days are appended in a fixed Monday-to-Sunday order whatever flags are set, so
            // Friday and Monday together always give the Monday name first, then the Friday name.
            if (monday) days.Add(Localize.Text(Res.Msg.MSG_MONDAY));
            if (tuesday) days.Add(Localize.Text(Res.Msg.MSG_TUESDAY));
            if (wednesday) days.Add(Localize.Text(Res.Msg.MSG_WEDNESDAY));
            if (thursday) days.Add(Localize.Text(Res.Msg.MSG_THURSDAY));
            if (friday) days.Add(Localize.Text(Res.Msg.MSG_FRIDAY));
            if (saturday) days.Add(Localize.Text(Res.Msg.MSG_SATURDAY));
            if (sunday) days.Add(Localize.Text(Res.Msg.MSG_SUNDAY));
            // Only the time of day is printed, in 24-hour HH:mm, so the date parts of startTime
            // and endTime are ignored. With no day flag set the joined list is empty and the
            // result begins with a space, e.g. " 08:00 - 14:00".
            return string.Format("{0} {1:HH:mm} - {2:HH:mm}", string.Join(", ", days), startTime, endTime);
        }
    }
}
