/*
 * Request and response messages for a purchase detail report for one supplier. The request takes a
 * date range, warehouse list DTOs and a single supplier DTO. The response starts with an empty
 * report DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetPurchaseDetailsBySupplierReportRequest : AbstractMessage
{
    public GetPurchaseDetailsBySupplierReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        Warehouses = new WarehouseInListDTO[] { };
        // Supplier is set to null, while the purchase prices request creates an empty supplier
        // DTO. A new request here therefore carries no supplier object at all.
        Supplier = null;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public WarehouseInListDTO[] Warehouses { get; set; }

    public SupplierInListDTO Supplier { get; set; }
}

[TypeScriptMessage]
public class GetPurchaseDetailsBySupplierReportResponse : AbstractMessage
{
    public GetPurchaseDetailsBySupplierReportResponse()
    {
        Report = new PurchaseDetailsBySupplierReportDTO();
    }

    public PurchaseDetailsBySupplierReportDTO Report { get; set; }
}
