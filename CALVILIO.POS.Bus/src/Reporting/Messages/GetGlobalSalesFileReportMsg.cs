/*
 * Request and response for a global-sales report file. The request holds a date span, POS group
 * ids and the output format, and the response returns the file as raw bytes; only the request is
 * marked IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetGlobalSalesFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Dates start at DateTime.MinValue, the id array empty and the format as PDF.
        /// </summary>
        public GetGlobalSalesFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetGlobalSalesFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetGlobalSalesFileReportResponse()
        {
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
