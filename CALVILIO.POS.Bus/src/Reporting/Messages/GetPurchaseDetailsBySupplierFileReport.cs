/*
 * Request and response for a purchase-details-by-supplier report file. The request passes whole
 * warehouse and supplier list DTOs rather than ids, along with a date span and file format, and
 * the response holds the file bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetPurchaseDetailsBySupplierFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Supplier starts null here, unlike in the purchase-prices request, so code reading this
        /// message has to handle a null supplier; Warehouses starts as an empty array and the
        /// format as PDF.
        /// </summary>
        public GetPurchaseDetailsBySupplierFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Warehouses = new WarehouseInListDTO[] { };
            Supplier = null;
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public WarehouseInListDTO[] Warehouses { get; set; }

        public SupplierInListDTO Supplier { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetPurchaseDetailsBySupplierFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetPurchaseDetailsBySupplierFileReportResponse()
        {
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
