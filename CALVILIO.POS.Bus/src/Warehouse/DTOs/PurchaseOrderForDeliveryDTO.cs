/*
 * Holds a purchase order as needed for delivery: its lines, ordered date, optional delivery date,
 * amounts, cash discount, discount percentage, serie and number. The constructor starts with an
 * empty line array, a MinValue order date and no delivery date.
 */
using System;
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseOrderForDeliveryDTO:IWithIdentity
{
    public PurchaseOrderForDeliveryDTO()
    {
        this.Id = 0;
        // A zero-length array keeps Lines non-null, so code can loop over it without a null check.
        this.Lines = new PurchaseOrderLineForDeliveryDTO[0];
        this.OrderedDate = DateTime.MinValue;
        // DeliveryDate is nullable and starts null, unlike OrderedDate, which uses MinValue.
        this.DeliveryDate = null;
        this.SupplierDocumentNumber = "";
        this.GrossAmount = decimal.Zero;
        this.NetAmount = decimal.Zero;
        this.CashDiscount = decimal.Zero;
        this.DiscountPercentage = decimal.Zero;
        this.Serie = "";
        this.Number = 0;
    }

    public int Id { get; set; }
    public PurchaseOrderLineForDeliveryDTO[] Lines { get; set; }
    public DateTime OrderedDate { get; set; }
    public DateTime? DeliveryDate { get; set; }
    public string SupplierDocumentNumber { get; set; }
    public decimal GrossAmount { get; set; }
    public decimal NetAmount { get; set; }
    public decimal CashDiscount { get; set; }
    public decimal DiscountPercentage { get; set; }
    public string Serie { get; set; }
    public int Number { get; set; }
}
