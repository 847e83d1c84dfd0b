/*
 * Carries the filters for an appointments-by-day report and returns the produced file as raw
 * bytes. The request names a date span, POS group ids, a pending-only flag and the output format,
 * and the response holds the resulting file content.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAppoinmentsByDayFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Defaults leave From and To both at DateTime.MinValue, no group ids, ShowOnlyPendings off
        /// and PDF output.
        /// </summary>
        public GetAppoinmentsByDayFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            ShowOnlyPendings = false;
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public bool ShowOnlyPendings { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetAppointmentByDayFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetAppointmentByDayFileReportResponse()
        {
            // Starts as an empty array, so an unfilled response carries zero bytes rather than
            // null.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
