/*
 * Request message, marked blocking, for a product sales by sale center report file, narrowed by a
 * date range, PosGroupsIds and a SaleCenterName.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductSalesBySaleCenterFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// SaleCenterName starts as an empty string; FileType is not assigned, so it keeps
        /// ReportFileType's default value.
        /// </summary>
        public GetProductSalesBySaleCenterFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            SaleCenterName = string.Empty;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public string SaleCenterName { get; set; }
        public ReportFileType FileType { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}
