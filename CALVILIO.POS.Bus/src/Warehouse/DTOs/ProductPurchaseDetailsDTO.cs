/*
 * Holds one flattened purchase line that joins invoice, delivery note, supplier, warehouse and
 * product data into one row. The invoice fields are nullable, so a row can describe a
 * delivery-note line that has no invoice values. With no constructor, string properties start as
 * null, including ProductFamily and ProductMajorGroup even though they are declared non-nullable.
 */
using System;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductPurchaseDetailsDTO
{
    public int? InvoiceId { get; set; }
    public DateTime? InvoiceDate { get; set; }
    public string? InvoiceSerie { get; set; }
    public int? InvoiceNumber { get; set; }
    public string? InvoiceSupplierDocumentNumber { get; set; }
    /// <summary>
    /// InvoiceStatus is not nullable, so a row with no invoice still holds the enum's default value
    /// rather than null.
    /// </summary>
    public PurchaseInvoiceStatus InvoiceStatus { get; set; }
    public decimal? PaidAmount { get; set; }
    public decimal? PendingAmount { get; set; }
    public int DeliveryNoteId { get; set; }
    public DateTime DeliveryNoteDate { get; set; }
    public string? DeliveryNoteSerie { get; set; }
    public int DeliveryNoteNumber { get; set; }
    public string? DeliveryNoteSupplierDocumentNumber { get; set; }
    public string? SupplierFiscalName { get; set; }
    public string? SupplierCif { get; set; }
    public string? SupplierAccountCode { get; set; }
    public string? WarehouseName { get; set; }
    public string? WarehouseFiscalName { get; set; }
    public string? WarehouseCif { get; set; }
    public int ProductId { get; set; }
    public string? ProductName { get; set; }
    public string? ProductSupplierReference { get; set; }
    /// <summary>
    /// The quantity, unit and UnitToBaseFactor are carried side by side, and no conversion between
    /// units happens here.
    /// </summary>
    public decimal QuantityInPurchaseUnit { get; set; }
    public string? UnitName { get; set; }
    public decimal UnitToBaseFactor { get; set; }
    public string? UnitSystemName { get; set; }
    public decimal PricePerPurchaseUnit { get; set; }
    public decimal VatPercentage { get; set; }
    public decimal SurchargePercentage { get; set; }
    public decimal CashDiscount { get; set; }
    public decimal DiscountPercentage { get; set; }
    public decimal GrossAmount { get; set; }
    public decimal NetAmount { get; set; }
    public decimal DeliveryNoteCashDiscount { get; set; }
    public decimal DeliveryNoteDiscountPercentage { get; set; }
    public string ProductFamily { get; set; }
    public string ProductMajorGroup { get; set; }
}
