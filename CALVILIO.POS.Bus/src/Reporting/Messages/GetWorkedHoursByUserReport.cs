/*
 * Asks for worked hours by user over a From/To range, filtered by workplace ids and user ids. It
 * returns a general CustomQueryResultDTO rather than a DTO made for this report.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkedHoursByUserReportRequest : AbstractMessage
    {
        public GetWorkedHoursByUserReportRequest()
        {
            // Both dates default to DateTime.MinValue, so From equals To until they are set.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // Both id arrays start empty, not null, so Length is 0 when no filter is given.
            WorkplaceIds = new int[] {};
            UserIds = new int[] {};
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] WorkplaceIds { get; set; }
        public int[] UserIds { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkedHoursByUserReportResponse : AbstractMessage
    {
        public GetWorkedHoursByUserReportResponse()
        {
            Result = new CustomQueryResultDTO();
        }

        public CustomQueryResultDTO Result { get; set; }
    }
}
