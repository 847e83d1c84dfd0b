/*
 * Request message, marked blocking, for a price list sales report file over a date range and
 * PosGroupsIds, optionally with product details.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetPriceListSaleFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Defaults: MinValue dates, no groups, product details off and FileType set to PDF.
        /// </summary>
        public GetPriceListSaleFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            ShowProductDetails = false;
            FileType = ReportFileType.PDF;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public bool ShowProductDetails { get; set; }
        public ReportFileType FileType { get; set; }
    }
}
