/*
 * Holds a purchase order for editing: supplier, company, warehouse, lines, notes, delivery date,
 * discounts, status, serial number and tax deltas, plus lookup lists of suppliers and warehouses.
 * The constructor creates every nested object and empty arrays, so none start null, and it sets
 * Status to Draft.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseOrderForEditionDTO:IWithIdentity
{
    public PurchaseOrderForEditionDTO()
    {
        this.Id = 0;
        this.OrderDate = DateTime.MinValue;
        // DeliveryDate starts null, while OrderDate uses MinValue because it is not nullable.
        this.DeliveryDate = null;
        this.Supplier = new SupplierDetailsDTO();
        this.SupplierDocumentNumber = "";
        this.ExistingSuppliers = new SupplierDetailsDTO[0];
        this.Lines = new PurchaseOrderLineForEditionDTO[0];
        this.Company = new CompanyDTO();
        this.Notes = "";
        this.Warehouse = new WarehouseInListDTO();
        this.ExistingWarehouses = new WarehouseInListDTO[0];
        this.DiscountPercentage = decimal.Zero;
        this.CashDiscount = decimal.Zero;
        this.Status = PurchaseOrderStatus.Draft;
        this.SerialNumber = new SerialNumberDTO();
        this.TaxDeltas = new TaxDeltaDTO[0];
        this.DisableAudit = false;
    }
    public int Id { get; set; }
    public DateTime OrderDate { get; set; }
    public SupplierDetailsDTO Supplier { get; set; }
    public string SupplierDocumentNumber { get; set; }
    public SupplierDetailsDTO[] ExistingSuppliers { get; set; }
    public PurchaseOrderLineForEditionDTO[] Lines { get; set; }
    public CompanyDTO Company { get; set; }
    public string Notes { get; set; }
    public WarehouseInListDTO[] ExistingWarehouses { get; set; }
    public WarehouseInListDTO Warehouse { get; set; }
    public DateTime? DeliveryDate { get; set; }
    /// <summary>
    /// DiscountPercentage and CashDiscount are both stored as given, and no discounted amount is
    /// computed here.
    /// </summary>
    public decimal DiscountPercentage { get; set; }
    public decimal CashDiscount { get; set; }
    public PurchaseOrderStatus Status { get; set; }
    public SerialNumberDTO SerialNumber { get; set; }
    public TaxDeltaDTO[] TaxDeltas { get; set; }
    /// <summary>
    /// DisableAudit starts false, and this class only carries the flag.
    /// </summary>
    public bool DisableAudit { get; set; }
}
