/*
 * Holds a read-only summary of a purchase invoice: identity, supplier, status, overall totals,
 * amounts paid and pending, and ten fixed tax-breakdown slots. Each slot, Tax1 to Tax10, repeats
 * the same six values: VAT percentage, surcharge percentage, gross, tax, surcharge and net. With
 * no constructor, strings start null and decimals start at zero, so unused slots read as all
 * zeros.
 */
using System;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseInvoiceDetailsDTO
{
    public int Id { get; set; }
    public DateTime Date { get; set; }
    public string Serie { get; set; }
    public int Number { get; set; }
    public string SupplierDocumentNumber { get; set; }
    /// <summary>
    /// Warehouses and PaymentMethods are single strings rather than collections, so several
    /// warehouses or methods must already be joined into one text.
    /// </summary>
    public string Warehouses { get; set; }
    public string SupplierFiscalName { get; set; }
    public string SupplierCif { get; set; }
    public string SupplierAccountCode { get; set; }
    public PurchaseInvoiceStatus Status { get; set; }
    /// <summary>
    /// The overall Gross, Tax, Surcharge and Net are separate values, and nothing here checks that
    /// they equal the sums of the slots.
    /// </summary>
    public decimal Gross { get; set; }
    public decimal Tax { get; set; }
    public decimal Surcharge { get; set; }
    public decimal Net { get; set; }
    public decimal PaidAmount { get; set; }
    public decimal PendingAmount { get; set; }
    public string PaymentMethods { get; set; }

    /// <summary>
    /// The slots are fixed at ten, so a breakdown with more than ten VAT and surcharge combinations
    /// has no place here beyond Tax10. A slot whose values are all zero cannot be told apart from
    /// an unused slot.
    /// </summary>
    public decimal Tax1VatPercentage { get; set; }
    public decimal Tax1SurchargePercentage { get; set; }
    public decimal Tax1Gross { get; set; }
    public decimal Tax1Tax { get; set; }
    public decimal Tax1Surcharge { get; set; }
    public decimal Tax1Net { get; set; }
    public decimal Tax2VatPercentage { get; set; }
    public decimal Tax2SurchargePercentage { get; set; }
    public decimal Tax2Gross { get; set; }
    public decimal Tax2Tax { get; set; }
    public decimal Tax2Surcharge { get; set; }
    public decimal Tax2Net { get; set; }
    public decimal Tax3VatPercentage { get; set; }
    public decimal Tax3SurchargePercentage { get; set; }
    public decimal Tax3Gross { get; set; }
    public decimal Tax3Tax { get; set; }
    public decimal Tax3Surcharge { get; set; }
    public decimal Tax3Net { get; set; }
    public decimal Tax4VatPercentage { get; set; }
    public decimal Tax4SurchargePercentage { get; set; }
    public decimal Tax4Gross { get; set; }
    public decimal Tax4Tax { get; set; }
    public decimal Tax4Surcharge { get; set; }
    public decimal Tax4Net { get; set; }
    public decimal Tax5VatPercentage { get; set; }
    public decimal Tax5SurchargePercentage { get; set; }
    public decimal Tax5Gross { get; set; }
    public decimal Tax5Tax { get; set; }
    public decimal Tax5Surcharge { get; set; }
    public decimal Tax5Net { get; set; }
    public decimal Tax6VatPercentage { get; set; }
    public decimal Tax6SurchargePercentage { get; set; }
    public decimal Tax6Gross { get; set; }
    public decimal Tax6Tax { get; set; }
    public decimal Tax6Surcharge { get; set; }
    public decimal Tax6Net { get; set; }
    public decimal Tax7VatPercentage { get; set; }
    public decimal Tax7SurchargePercentage { get; set; }
    public decimal Tax7Gross { get; set; }
    public decimal Tax7Tax { get; set; }
    public decimal Tax7Surcharge { get; set; }
    public decimal Tax7Net { get; set; }
    public decimal Tax8VatPercentage { get; set; }
    public decimal Tax8SurchargePercentage { get; set; }
    public decimal Tax8Gross { get; set; }
    public decimal Tax8Tax { get; set; }
    public decimal Tax8Surcharge { get; set; }
    public decimal Tax8Net { get; set; }
    public decimal Tax9VatPercentage { get; set; }
    public decimal Tax9SurchargePercentage { get; set; }
    public decimal Tax9Gross { get; set; }
    public decimal Tax9Tax { get; set; }
    public decimal Tax9Surcharge { get; set; }
    public decimal Tax9Net { get; set; }
    public decimal Tax10VatPercentage { get; set; }
    public decimal Tax10SurchargePercentage { get; set; }
    public decimal Tax10Gross { get; set; }
    public decimal Tax10Tax { get; set; }
    public decimal Tax10Surcharge { get; set; }
    public decimal Tax10Net { get; set; }
}
