/*
 * Request and response for a taxes-by-customer report file. The request adds a customer filter
 * text and an IncludeBasicInvoices switch to the date span, POS group ids and format, and the
 * response holds the file bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetTaxesByCustomerFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// CustomerFilterText starts as an empty string, not null, and IncludeBasicInvoices starts
        /// off; dates default to DateTime.MinValue and the format to PDF.
        /// </summary>
        public GetTaxesByCustomerFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            CustomerFilterText = string.Empty;
            IncludeBasicInvoices = false;
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public string CustomerFilterText { get; set; }

        public bool IncludeBasicInvoices { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetTaxesByCustomerFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetTaxesByCustomerFileReportResponse()
        {
            // Empty by default.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
