/*
 * Request and response for a purchase-prices report file. The request carries a date span, a
 * supplier DTO, warehouse DTOs, two switches (data source and products without purchases) and the
 * file format, and the response returns the file bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetPurchasePricesFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Supplier starts as a new, default SupplierInListDTO rather than null, Warehouses as an
        /// empty array, both switches off and the format as PDF.
        /// </summary>
        public GetPurchasePricesFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Supplier = new SupplierInListDTO();
            UseDeliveryNotesAsPurchaseDataOrigin = false;
            IncludeProductsWithoutPurchases = false;
            Warehouses = new WarehouseInListDTO[] { };

            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Properties

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public SupplierInListDTO Supplier { get; set; }

        public bool UseDeliveryNotesAsPurchaseDataOrigin { get; set; }

        public bool IncludeProductsWithoutPurchases { get; set; }

        public WarehouseInListDTO[] Warehouses { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetPurchasePricesFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetPurchasePricesFileReportResponse()
        {
            // Empty array until the report is assigned.
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
