/*
 * Request message, marked blocking, for a supplier purchases report file over a date range,
 * filtered by supplier and warehouse list DTOs, with a switch for using incoming delivery notes.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetSupplierPurchasesFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Both filter arrays start empty, never null; the delivery-note switch is off and FileType
        /// is PDF.
        /// </summary>
        public GetSupplierPurchasesFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Suppliers = new SupplierInListDTO[0];
            Warehouses = new WarehouseInListDTO[0];
            FileType = ReportFileType.PDF;
            UseIncomingDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public SupplierInListDTO[] Suppliers { get; set; }
        public WarehouseInListDTO[] Warehouses { get; set; }
        public ReportFileType FileType { get; set; }
        public bool UseIncomingDeliveryNotes { get; set; }
    }
}
