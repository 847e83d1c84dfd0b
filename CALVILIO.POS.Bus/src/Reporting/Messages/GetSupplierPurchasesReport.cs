/*
 * Request and response messages for a supplier purchases report. The request filters by a date
 * range and arrays of supplier and warehouse list DTOs, with a switch for incoming delivery notes.
 * The response starts with an empty report DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetSupplierPurchasesReportRequest : AbstractMessage
{
    public GetSupplierPurchasesReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        // Both filter arrays start empty and non-null, so a new request selects no supplier and no
        // warehouse.
        Suppliers = new SupplierInListDTO[] { };
        Warehouses = new WarehouseInListDTO[] { };
        // UseIncomingDeliveryNotes defaults to false, so a caller must set it to ask for incoming
        // delivery notes.
        UseIncomingDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public SupplierInListDTO[] Suppliers { get; set; }

    public WarehouseInListDTO[] Warehouses { get; set; }

    public bool UseIncomingDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetSupplierPurchasesReportResponse : AbstractMessage
{
    public GetSupplierPurchasesReportResponse()
    {
        Report = new SupplierPurchasesReportDTO();
    }

    public SupplierPurchasesReportDTO Report { get; set; }
}
