/*
 * Request/response pair for a discounts-by-user-and-product report: a date span, POS group ids and
 * a file format go in, and the generated file returns as a byte array. Only the request is marked
 * IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetDiscountsByUserAndProductFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Defaults: both dates DateTime.MinValue, an empty group id array and PDF output.
        /// </summary>
        public GetDiscountsByUserAndProductFileReportRequest()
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
    public class GetDiscountsByUserAndProductFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetDiscountsByUserAndProductFileReportResponse()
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
