/*
 * Request message, marked blocking, for a user logins report file that takes only a date range and
 * a file type, with no group filter.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetUserLoginsFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Both dates default to DateTime.MinValue and FileType to PDF.
        /// </summary>
        public GetUserLoginsFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            FileType = ReportFileType.PDF;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public ReportFileType FileType { get; set; }
    }
}
