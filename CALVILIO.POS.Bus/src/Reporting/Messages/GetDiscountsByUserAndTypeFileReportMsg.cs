/*
 * Request/response pair for a discounts-by-user-and-type report, with the same filter shape as the
 * by-product variant: date span, POS group ids and file format in, report bytes out.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
     [TypeScriptMessage(IsBlocking = true)]
    public class GetDiscountsByUserAndTypeFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Unset dates stay at DateTime.MinValue, group ids at an empty array and the format at
        /// PDF.
        /// </summary>
        public GetDiscountsByUserAndTypeFileReportRequest()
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

    [TypeScriptMessage]
    public class GetDiscountsByUserAndTypeFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetDiscountsByUserAndTypeFileReportResponse()
        {
            // Empty, not null, when no report has been set.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
