/*
 * Request and response for a cash-transactions report file: a date span, POS group ids and an
 * output format go in, and the report comes back as a byte array. Only the request carries
 * IsBlocking = true.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetCashTransactionsFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// From and To both default to DateTime.MinValue, the group id list to an empty array, and
        /// the format to PDF.
        /// </summary>
        public GetCashTransactionsFileReportRequest()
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
    public class GetCashTransactionsFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetCashTransactionsFileReportResponse()
        {
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
