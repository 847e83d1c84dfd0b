/*
 * Request message, marked blocking, for a table companions by sale center report file over a date
 * range and PosGroupsIds, with a delivery-note switch.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetTableCompanionsBySaleCenterFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Defaults: MinValue for both dates, an empty group array, PDF file type and delivery
        /// notes off.
        /// </summary>
        public GetTableCompanionsBySaleCenterFileReportRequest()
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
