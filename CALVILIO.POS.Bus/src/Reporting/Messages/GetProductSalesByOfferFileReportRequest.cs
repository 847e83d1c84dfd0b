/*
 * Request message, marked blocking, for a product sales by offer report file over a date range and
 * PosGroupsIds, with product detail and delivery-note switches.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductSalesByOfferFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Defaults: MinValue for both dates, an empty group array, both switches off and FileType
        /// PDF.
        /// </summary>
        public GetProductSalesByOfferFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            ShowProductDetails = false;
            FileType = ReportFileType.PDF;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public bool ShowProductDetails { get; set; }
        public ReportFileType FileType { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}
