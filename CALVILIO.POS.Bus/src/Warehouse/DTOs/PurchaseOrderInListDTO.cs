/*
 * Holds one purchase order as a list row, carrying both id and display name for the supplier and
 * the warehouse. It also holds status, amounts, serie and number. The constructor starts with zero
 * ids, empty strings, no delivery date and Draft status.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseOrderInListDTO:IWithIdentity
{
    public PurchaseOrderInListDTO()
    {
        this.Id = 0;
        this.OrderDate = DateTime.MinValue;
        this.DeliveryDate = null;
        this.SupplierId = 0;
        this.SupplierName = "";
        this.WarehouseId = 0;
        this.Warehouse = "";
        this.SupplierDocumentNumber = "";
        this.Status = PurchaseOrderStatus.Draft;
        this.GrossAmount = decimal.Zero;
        this.NetAmount = decimal.Zero;
        this.Serie = "";
        this.Number = 0;
    }

    public int Id { get; set; }
    public DateTime OrderDate { get; set; }
    public DateTime? DeliveryDate { get; set; }
    public int SupplierId { get; set; }
    public string SupplierName { get; set; }
    public int WarehouseId { get; set; }
    public string Warehouse { get; set; }
    public string SupplierDocumentNumber { get; set; }
    public PurchaseOrderStatus Status { get; set; }
    public decimal GrossAmount { get; set; }
    public decimal NetAmount { get; set; }
    public string Serie { get; set; }
    public int Number { get; set; }
}
