/*
 * Request and response for a tickets report by workplace and time frame, with the same fields as
 * the table-companions request: date span, POS group ids, time-frame group id, delivery-notes
 * switch and file format. The response carries the file bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetTicketsByWorkplaceAndTimeFrameFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// With no setters called, TimeFrameGroupId is 0, IncludeDeliveryNotes false, the dates
        /// DateTime.MinValue, the group ids empty and the format PDF.
        /// </summary>
        public GetTicketsByWorkplaceAndTimeFrameFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            FileType = ReportFileType.PDF;
            TimeFrameGroupId = 0;
            IncludeDeliveryNotes = false;
        }

        #endregion

        #region Members

        public ReportFileType FileType { get; set; }

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public int TimeFrameGroupId { get; set; }

        public bool IncludeDeliveryNotes { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetTicketsByWorkplaceAndTimeFrameFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetTicketsByWorkplaceAndTimeFrameFileReportResponse()
        {
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
