/*
 * Request and response pair for a cancellations-by-user-and-type report. The request holds the
 * date span, POS group and category ids and the file format, and the response carries the produced
 * report bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetCancellationsByUserAndTypeFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Arrays start empty instead of null and both dates at DateTime.MinValue; PDF is the
        /// default format.
        /// </summary>
        public GetCancellationsByUserAndTypeFileReportRequest()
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
    public class GetCancellationsByUserAndTypeFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetCancellationsByUserAndTypeFileReportResponse()
        {
            // An unfilled response carries an empty array, not null.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
