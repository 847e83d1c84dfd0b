/*
 * Carries a request for an invitations-by-business-day report and the response holding the
 * generated file bytes. The request adds a product-detail switch to the date span, POS group ids
 * and format.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetInvitationsByBusinessDayFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// ShowProductDetails starts off; dates default to DateTime.MinValue, group ids to an empty
        /// array and the format to PDF.
        /// </summary>
        public GetInvitationsByBusinessDayFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            ShowProductDetails = false;
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public bool ShowProductDetails { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetInvitationsByBusinessDayFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetInvitationsByBusinessDayFileReportResponse()
        {
            // Starts empty rather than null.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
