/*
 * Request and response for a lots-in-stock report file. The request takes a date span, a text
 * filter, warehouse ids and a file format, and the response returns the produced file as a byte
 * array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetLotsInStockFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Filter defaults to an empty string and WarehouseIds to an empty array, so neither is
        /// null; dates start at DateTime.MinValue and the format at PDF.
        /// </summary>
        public GetLotsInStockFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Filter = string.Empty;
            FileType = ReportFileType.PDF;
            WarehouseIds = new int[] { };
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public string Filter { get; set; }

        public ReportFileType FileType { get; set; }

        public int[] WarehouseIds { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetLotsInStockFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetLotsInStockFileReportResponse()
        {
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
