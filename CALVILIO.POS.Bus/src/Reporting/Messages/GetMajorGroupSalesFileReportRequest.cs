/*
 * Request message, marked blocking, for a major group sales report file over a From–To range and
 * PosGroupsIds, with list and delivery-note switches.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetMajorGroupSalesFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// FileType is not assigned here, so a new instance keeps ReportFileType's default value;
        /// the other members start as MinValue, an empty array or false.
        /// </summary>
        public GetMajorGroupSalesFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            ShowList = false;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public bool ShowList { get; set; }
        public ReportFileType FileType { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}
