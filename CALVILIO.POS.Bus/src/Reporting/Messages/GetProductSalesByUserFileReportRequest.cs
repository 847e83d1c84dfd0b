/*
 * Request message, marked blocking, for a product sales by user report file over a date range and
 * PosGroupsIds, with sale-format and delivery-note switches.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductSalesByUserFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Defaults: MinValue dates, an empty group array, both switches off and FileType set to
        /// PDF.
        /// </summary>
        public GetProductSalesByUserFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            ShowSaleFormats = false;
            FileType = ReportFileType.PDF;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public bool ShowSaleFormats { get; set; }
        public ReportFileType FileType { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}
