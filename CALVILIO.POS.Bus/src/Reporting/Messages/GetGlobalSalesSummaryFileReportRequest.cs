/*
 * Holds the request, marked IsBlocking, for a global-sales-summary report file, with a date span,
 * POS group ids and an output format.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetGlobalSalesSummaryFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Dates default to DateTime.MinValue, group ids to an empty array and the format to PDF.
        /// </summary>
        public GetGlobalSalesSummaryFileReportRequest()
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
}
