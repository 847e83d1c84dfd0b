/*
 * Request and response for a table-companions report by workplace and time frame. The request has
 * the date span, POS group ids, a time-frame group id, a delivery-notes switch and the file
 * format, and the response carries the file bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetTableCompanionsByWorkplaceAndByTimeFrameFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// TimeFrameGroupId defaults to 0 and IncludeDeliveryNotes to false; dates start at
        /// DateTime.MinValue, group ids empty and the format as PDF.
        /// </summary>
        public GetTableCompanionsByWorkplaceAndByTimeFrameFileReportRequest()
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
    public class GetTableCompanionsByWorkplaceAndByTimeFrameFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetTableCompanionsByWorkplaceAndByTimeFrameFileReportResponse()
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
