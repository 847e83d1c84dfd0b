/*
 * Request and response messages for a purchase prices report. The request holds a date range, one
 * supplier DTO, warehouse list DTOs and two switches. One switch picks delivery notes as the
 * purchase data source. The other adds products that have no purchases. Constructors give every
 * reference member a non-null value.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetPurchasePricesReportRequest : AbstractMessage
    {
        public GetPurchasePricesReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // Supplier starts as a new empty DTO rather than null, so members can be read on it
            // even before a caller picks a supplier.
            Supplier = new SupplierInListDTO();
            // Both switches start false, so the default data source is not delivery notes and
            // products with no purchases are left out.
            UseDeliveryNotesAsPurchaseDataOrigin = false;            
            IncludeProductsWithoutPurchases = false;
            Warehouses = new WarehouseInListDTO[] { };
        }

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public SupplierInListDTO Supplier { get; set; }

        public bool UseDeliveryNotesAsPurchaseDataOrigin { get; set; }

        public bool IncludeProductsWithoutPurchases { get; set; }

        public WarehouseInListDTO[] Warehouses { get; set; }
    }

    [TypeScriptMessage]
    public class GetPurchasePricesReportResponse : AbstractMessage
    {
        public GetPurchasePricesReportResponse()
        {
            Report = new PurchasePricesReportDTO();
        }

        public PurchasePricesReportDTO Report { get; set; }
    }
}
