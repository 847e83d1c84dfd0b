/*
 * Request and response for an unpaid-scale-sales report file: a date span, POS group ids and a
 * format go in, and the file comes back as bytes. Only the request is marked IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetUnpaidScaleSalesFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Defaults are DateTime.MinValue for both dates, an empty group id array and PDF.
        /// </summary>
        public GetUnpaidScaleSalesFileReportRequest()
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
    public class GetUnpaidScaleSalesFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetUnpaidScaleSalesFileReportResponse()
        {
            // Empty, not null, until set.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
