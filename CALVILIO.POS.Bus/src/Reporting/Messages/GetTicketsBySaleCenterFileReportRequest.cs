/*
 * Request message, marked blocking, for a tickets by sale center report file limited by a date
 * range and PosGroupsIds, with a delivery-note switch.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetTicketsBySaleCenterFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Defaults: MinValue dates, no groups, PDF file type and delivery notes off.
        /// </summary>
        public GetTicketsBySaleCenterFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            FileType = ReportFileType.PDF;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public ReportFileType FileType { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}
