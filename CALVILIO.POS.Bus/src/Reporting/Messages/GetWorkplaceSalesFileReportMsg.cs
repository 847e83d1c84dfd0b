/*
 * Request and response for a workplace-sales report file. The request adds an
 * IncludeSalesByBusinessDay switch to the date span, POS group ids and output format, and the
 * response holds the file bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetWorkplaceSalesFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// The switch starts off, dates at DateTime.MinValue, group ids as an empty array and the
        /// format as PDF.
        /// </summary>
        public GetWorkplaceSalesFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            FileType = ReportFileType.PDF;
            IncludeSalesByBusinessDay = false;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public ReportFileType FileType { get; set; }

        public bool IncludeSalesByBusinessDay { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetWorkplaceSalesFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetWorkplaceSalesFileReportResponse()
        {
            // Empty rather than null by default.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
