/*
 * Holds one purchase invoice as a list row: supplier name and warehouses as display text, supplier
 * document number, amounts, status, serie and number. The constructor starts dates at MinValue,
 * strings empty, amounts zero and status Unpaid.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseInvoiceInListDTO:IWithIdentity
{
    public PurchaseInvoiceInListDTO()
    {
        this.Id = 0;
        this.Date = DateTime.MinValue;
        this.ReceptionDate = DateTime.MinValue;
        this.SupplierName = string.Empty;
        this.Warehouses = string.Empty;
        this.SupplierDocumentNumber = string.Empty;
        this.GrossAmount = decimal.Zero;
        this.NetAmount = decimal.Zero;
        this.PendingAmount = decimal.Zero;
        // PendingAmount and Status are stored independently, so nothing here keeps them
        // consistent.
        this.Status = PurchaseInvoiceStatus.Unpaid;
        this.Serie = "";
        this.Number = 0;
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    public string SupplierName { get; set; }
    public string Warehouses { get; set; }
    public string SupplierDocumentNumber { get; set; }
    public decimal GrossAmount { get; set; }
    public decimal NetAmount { get; set; }
    public decimal PendingAmount { get; set; }
    public PurchaseInvoiceStatus Status { get; set; }
    public string Serie { get; set; }
    public int Number { get; set; }
    public DateTime ReceptionDate { get; set; }
}
