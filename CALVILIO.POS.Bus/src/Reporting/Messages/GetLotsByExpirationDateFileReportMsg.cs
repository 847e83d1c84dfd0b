/*
 * Request and response for a lots-by-expiration-date report file. This request filters by
 * warehouse ids, a text filter and an in-stock switch instead of POS group ids, and the response
 * carries the report bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetLotsByExpirationDateFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Filter starts as an empty string, OnlyInStock off and WarehouseIds as an empty array;
        /// dates sit at DateTime.MinValue and the format at PDF.
        /// </summary>
        public GetLotsByExpirationDateFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            FileType = ReportFileType.PDF;
            Filter = string.Empty;
            OnlyInStock = false;
            WarehouseIds = new int[] { };
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public ReportFileType FileType { get; set; }

        public string Filter { get; set; }

        public bool OnlyInStock { get; set; }

        public int[] WarehouseIds { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetLotsByExpirationDateFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetLotsByExpirationDateFileReportResponse()
        {
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
