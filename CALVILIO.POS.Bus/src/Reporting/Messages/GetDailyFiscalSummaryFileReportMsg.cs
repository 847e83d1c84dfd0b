/*
 * Request and response for a daily fiscal summary report file. The request adds a ShowTickets
 * switch to the date span, POS group ids and output format, and the response holds the file bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetDailyFiscalSummaryFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// ShowTickets starts off, the dates at DateTime.MinValue, the group ids as an empty array
        /// and the format as PDF.
        /// </summary>
        public GetDailyFiscalSummaryFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            ShowTickets = false;
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public bool ShowTickets { get; set; }

        public int[] PosGroupsIds { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetDailyFiscalSummaryFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetDailyFiscalSummaryFileReportResponse()
        {
            // Empty array by default, so readers see zero bytes rather than null.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
