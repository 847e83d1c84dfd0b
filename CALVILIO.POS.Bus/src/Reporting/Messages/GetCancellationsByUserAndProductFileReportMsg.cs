/*
 * Pairs a request for a cancellations-by-user-and-product report with its response. The request
 * carries a date span, POS group ids, category ids and the wanted file format, and the response
 * returns the generated file as a byte array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetCancellationsByUserAndProductFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Both dates start at DateTime.MinValue and both id arrays start empty rather than null;
        /// the format defaults to PDF.
        /// </summary>
        public GetCancellationsByUserAndProductFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };

            CategoryIds = new int[] { };
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public ReportFileType FileType { get; set; }

        public int[] CategoryIds { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetCancellationsByUserAndProductFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetCancellationsByUserAndProductFileReportResponse()
        {
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
