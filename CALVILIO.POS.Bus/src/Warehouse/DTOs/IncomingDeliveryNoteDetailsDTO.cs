/*
 * Flat record of one incoming delivery note, holding its supplier, warehouse and linked invoice
 * details plus the document amounts. It has no constructor, so strings start null, numbers start
 * at zero and the nullable invoice fields start null. The tax breakdown is spread over ten fixed
 * numbered slots instead of a collection, so whatever fills it must map each rate into Tax1 to
 * Tax10 and leave unused slots at zero.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    /// <summary>
    /// Unlike the in-list and for-edition delivery note types, this type does not implement
    /// IWithIdentity, even though it exposes an Id.
    /// </summary>
    public class IncomingDeliveryNoteDetailsDTO
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Serie { get; set; }
        public int Number { get; set; }
        public string SupplierDocumentNumber { get; set; }
        public string WarehouseName { get; set; }
        public string WarehouseFiscalName { get; set; }
        public string WarehouseCif { get; set; }
        public string SupplierFiscalName { get; set; }
        public string SupplierCif { get; set; }
        public string SupplierAccountCode { get; set; }
        public string InvoiceSerie { get; set; }
        /// <summary>
        /// InvoiceNumber and InvoiceDate are nullable, so a missing value can be null. InvoiceSerie
        /// and InvoiceSupplierDocumentNumber are plain strings that start null.
        /// </summary>
        public int? InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public PurchaseInvoiceStatus InvoiceStatus { get; set; }
        public string InvoiceSupplierDocumentNumber { get; set; }
        public decimal DiscountPercentage { get; set; }
        public decimal CashDiscount { get; set; }
        /// <summary>
        /// The unnumbered Gross, Tax, Surcharge and Net sit beside the numbered slots, and each
        /// slot repeats the same four amounts.
        /// </summary>
        public decimal Gross { get; set; }
        public decimal Tax { get; set; }
        public decimal Surcharge { get; set; }
        public decimal Net { get; set; }
        /// <summary>
        /// Each slot N has six fields: TaxNVatPercentage, TaxNSurchargePercentage, TaxNGross,
        /// TaxNTax, TaxNSurcharge and TaxNNet. The ten slots make sixty properties, and an eleventh
        /// rate would need six more properties in the same pattern.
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
}
