/*
 * Carries a customer-sales-by-product report request and its file response. Besides the usual date
 * span, POS group ids and format, the request has a free-text customer filter and a product-detail
 * switch.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetCustomerSalesByProductFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// CustomerFilterText starts as an empty string rather than null and ShowProductDetails
        /// starts off; dates default to DateTime.MinValue and the format to PDF.
        /// </summary>
        public GetCustomerSalesByProductFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            CustomerFilterText = string.Empty;
            ShowProductDetails = false;
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public string CustomerFilterText { get; set; }

        public bool ShowProductDetails { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetCustomerSalesByProductFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetCustomerSalesByProductFileReportResponse()
        {
            // Empty, not null, until the report is set.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
