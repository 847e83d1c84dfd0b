/*
 * Holds the request, marked IsBlocking, for an invoices-per-month-through-years report file,
 * carrying a date span, POS group ids and an output format.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetInvoicesPerMonthThroughYearsFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// With nothing set, From and To are both DateTime.MinValue, no group ids are given and PDF
        /// is the format.
        /// </summary>
        public GetInvoicesPerMonthThroughYearsFileReportRequest()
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
