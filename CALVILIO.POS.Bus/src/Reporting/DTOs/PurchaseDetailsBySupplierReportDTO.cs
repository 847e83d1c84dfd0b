/*
 * Holds the data for a purchase-details-by-supplier report. PurchaseDetailsBySupplierDTO is one
 * purchase line: warehouse, document numbers, date, product, quantity, unit price, percentages and
 * discounts, plus ten numbered tax slots of six values each. PurchaseDetailsBySupplierReportDTO
 * wraps an array of these lines with the period bounds and the business identity strings. Both
 * constructors give every property a starting value, so a fresh instance has no null strings or
 * arrays. Neither class computes anything; whatever fills them must keep the amounts consistent.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// DTO for purchase details by supplier report DTO
    /// </summary>
    public class PurchaseDetailsBySupplierDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseDetailsBySupplierDTO"/> class
        /// </summary>
        public PurchaseDetailsBySupplierDTO()
        {
            // Every string starts empty and every number starts at zero, so a row whose columns
            // are never filled holds empty text and zeros instead of null.
            WarehouseId = 0;
            WarehouseName = string.Empty;
            DocumentNumber = string.Empty;
            // DateTime is not nullable here, so MinValue stands for a date that was never set;
            // code showing this row cannot tell an unset date from one really at MinValue.
            Date = DateTime.MinValue;
            // The flag starts false even though the surcharge percentages beside it are also zero;
            // the flag and the percentages are independent and nothing here keeps them in step.
            ApplySurcharge = false;
            ProductName = string.Empty;
            Quantity = decimal.Zero;
            UnitPrice = decimal.Zero;
            VatPercentage = decimal.Zero;
            SurchargePercentage = decimal.Zero;
            CashDiscount = decimal.Zero;
            DiscountPercentage = decimal.Zero;
            TotalAmount = decimal.Zero;
            SupplierId = 0;
            // The global discount pair is stored apart from the line-level CashDiscount and
            // DiscountPercentage, and both pairs start at zero.
            GlobalCashDiscount = decimal.Zero;
            GlobalDiscountPercentage = decimal.Zero;
            // Ten tax slots follow, each set as a group of six: tax percentage, surcharge
            // percentage, gross, tax, surcharge and net. Adding or removing a slot means changing
            // this constructor and the matching property block together.
            Tax1TaxPercentage = decimal.Zero;
            Tax1SurchargePercentage = decimal.Zero;
            Tax1Gross = decimal.Zero;
            Tax1Tax = decimal.Zero;
            Tax1Surcharge = decimal.Zero;
            Tax1Net = decimal.Zero;
            Tax2TaxPercentage = decimal.Zero;
            Tax2SurchargePercentage = decimal.Zero;
            Tax2Gross = decimal.Zero;
            Tax2Tax = decimal.Zero;
            Tax2Surcharge = decimal.Zero;
            Tax2Net = decimal.Zero;
            Tax3TaxPercentage = decimal.Zero;
            Tax3SurchargePercentage = decimal.Zero;
            Tax3Gross = decimal.Zero;
            Tax3Tax = decimal.Zero;
            Tax3Surcharge = decimal.Zero;
            Tax3Net = decimal.Zero;
            Tax4TaxPercentage = decimal.Zero;
            Tax4SurchargePercentage = decimal.Zero;
            Tax4Gross = decimal.Zero;
            Tax4Tax = decimal.Zero;
            Tax4Surcharge = decimal.Zero;
            Tax4Net = decimal.Zero;
            Tax5TaxPercentage = decimal.Zero;
            Tax5SurchargePercentage = decimal.Zero;
            Tax5Gross = decimal.Zero;
            Tax5Tax = decimal.Zero;
            Tax5Surcharge = decimal.Zero;
            Tax5Net = decimal.Zero;
            Tax6TaxPercentage = decimal.Zero;
            Tax6SurchargePercentage = decimal.Zero;
            Tax6Gross = decimal.Zero;
            Tax6Tax = decimal.Zero;
            Tax6Surcharge = decimal.Zero;
            Tax6Net = decimal.Zero;
            Tax7TaxPercentage = decimal.Zero;
            Tax7SurchargePercentage = decimal.Zero;
            Tax7Gross = decimal.Zero;
            Tax7Tax = decimal.Zero;
            Tax7Surcharge = decimal.Zero;
            Tax7Net = decimal.Zero;
            Tax8TaxPercentage = decimal.Zero;
            Tax8SurchargePercentage = decimal.Zero;
            Tax8Gross = decimal.Zero;
            Tax8Tax = decimal.Zero;
            Tax8Surcharge = decimal.Zero;
            Tax8Net = decimal.Zero;
            Tax9TaxPercentage = decimal.Zero;
            Tax9SurchargePercentage = decimal.Zero;
            Tax9Gross = decimal.Zero;
            Tax9Tax = decimal.Zero;
            Tax9Surcharge = decimal.Zero;
            Tax9Net = decimal.Zero;
            Tax10TaxPercentage = decimal.Zero;
            Tax10SurchargePercentage = decimal.Zero;
            Tax10Gross = decimal.Zero;
            Tax10Tax = decimal.Zero;
            Tax10Surcharge = decimal.Zero;
            Tax10Net = decimal.Zero;
            // PurchaseUnit and SupplierDocumentNumber are set last, after the tax slots. The order
            // does not matter because the setters are plain auto-properties with no side effects.
            PurchaseUnit = string.Empty;
            SupplierDocumentNumber = string.Empty;
        }

        public int WarehouseId { get; set; }
        public string WarehouseName { get; set; }
        /// <summary>
        /// SupplierDocumentNumber is a separate string from DocumentNumber near the end of the
        /// class, and each one starts empty on its own.
        /// </summary>
        public string SupplierDocumentNumber { get; set; }
        /// <summary>
        /// MinValue from the constructor is the marker for an unset purchase date.
        /// </summary>
        public DateTime Date { get; set; }
        public bool ApplySurcharge { get; set; }
        public string ProductName { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal VatPercentage { get; set; }
        public decimal SurchargePercentage { get; set; }
        public decimal CashDiscount { get; set; }
        public decimal DiscountPercentage { get; set; }
        /// <summary>
        /// TotalAmount is stored, not derived; nothing here recomputes it from Quantity, UnitPrice
        /// or the discounts.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public int SupplierId { get; set; }
        public decimal GlobalCashDiscount { get; set; }
        public decimal GlobalDiscountPercentage { get; set; }
        /// <summary>
        /// Slots Tax1 to Tax10 share one layout. Nothing in this class ties them to VatPercentage,
        /// SurchargePercentage or TotalAmount, so a slot with all six values at zero cannot be told
        /// apart from a slot that was never used.
        /// </summary>
        public decimal Tax1TaxPercentage { get; set; }
        public decimal Tax1SurchargePercentage { get; set; }
        public decimal Tax1Gross { get; set; }
        public decimal Tax1Tax { get; set; }
        public decimal Tax1Surcharge { get; set; }
        public decimal Tax1Net { get; set; }
        public decimal Tax2TaxPercentage { get; set; }
        public decimal Tax2SurchargePercentage { get; set; }
        public decimal Tax2Gross { get; set; }
        public decimal Tax2Tax { get; set; }
        public decimal Tax2Surcharge { get; set; }
        public decimal Tax2Net { get; set; }
        public decimal Tax3TaxPercentage { get; set; }
        public decimal Tax3SurchargePercentage { get; set; }
        public decimal Tax3Gross { get; set; }
        public decimal Tax3Tax { get; set; }
        public decimal Tax3Surcharge { get; set; }
        public decimal Tax3Net { get; set; }
        public decimal Tax4TaxPercentage { get; set; }
        public decimal Tax4SurchargePercentage { get; set; }
        public decimal Tax4Gross { get; set; }
        public decimal Tax4Tax { get; set; }
        public decimal Tax4Surcharge { get; set; }
        public decimal Tax4Net { get; set; }
        public decimal Tax5TaxPercentage { get; set; }
        public decimal Tax5SurchargePercentage { get; set; }
        public decimal Tax5Gross { get; set; }
        public decimal Tax5Tax { get; set; }
        public decimal Tax5Surcharge { get; set; }
        public decimal Tax5Net { get; set; }
        public decimal Tax6TaxPercentage { get; set; }
        public decimal Tax6SurchargePercentage { get; set; }
        public decimal Tax6Gross { get; set; }
        public decimal Tax6Tax { get; set; }
        public decimal Tax6Surcharge { get; set; }
        public decimal Tax6Net { get; set; }
        public decimal Tax7TaxPercentage { get; set; }
        public decimal Tax7SurchargePercentage { get; set; }
        public decimal Tax7Gross { get; set; }
        public decimal Tax7Tax { get; set; }
        public decimal Tax7Surcharge { get; set; }
        public decimal Tax7Net { get; set; }
        public decimal Tax8TaxPercentage { get; set; }
        public decimal Tax8SurchargePercentage { get; set; }
        public decimal Tax8Gross { get; set; }
        public decimal Tax8Tax { get; set; }
        public decimal Tax8Surcharge { get; set; }
        public decimal Tax8Net { get; set; }
        public decimal Tax9TaxPercentage { get; set; }
        public decimal Tax9SurchargePercentage { get; set; }
        public decimal Tax9Gross { get; set; }
        public decimal Tax9Tax { get; set; }
        public decimal Tax9Surcharge { get; set; }
        public decimal Tax9Net { get; set; }
        public decimal Tax10TaxPercentage { get; set; }
        public decimal Tax10SurchargePercentage { get; set; }
        public decimal Tax10Gross { get; set; }
        public decimal Tax10Tax { get; set; }
        public decimal Tax10Surcharge { get; set; }
        public decimal Tax10Net { get; set; }
        /// <summary>
        /// PurchaseUnit starts empty and is a free string, not an id.
        /// </summary>
        public string PurchaseUnit { get; set; }
        /// <summary>
        /// DocumentNumber is initialized near the top of the constructor even though it is declared
        /// last here; it is a different value from SupplierDocumentNumber.
        /// </summary>
        public string DocumentNumber { get; set; }
    }

    /// <summary>
    /// DTO for the purchase details by supplier report DTO
    /// </summary>
    public class PurchaseDetailsBySupplierReportDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseDetailsBySupplierReportDTO"/> class
        /// </summary>
        public PurchaseDetailsBySupplierReportDTO()
        {
            // Both bounds start at DateTime.MinValue, so an unset period reads as a zero-length
            // range at the earliest date. ProductStocksReportDTO sets its To to DateTime.Now
            // instead, so the two reports differ in their defaults.
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            // BusinessName, Cif and FiscalName start empty rather than null.
            BusinessName = string.Empty;
            Cif = string.Empty;
            FiscalName = string.Empty;
            // Purchases starts as an empty array, not null, so a report with no rows can be looped
            // over with no passes and no null check.
            Purchases = new PurchaseDetailsBySupplierDTO[0];
        }

        /// <summary>
        /// Gets or sets the period ending
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets or sets the period beginning
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets or sets the business name
        /// </summary>
        public string BusinessName { get; set; }

        /// <summary>
        /// Gets or sets the cif
        /// </summary>
        public string Cif { get; set; }

        /// <summary>
        /// Gets or sets the fiscal name
        /// </summary>
        public string FiscalName { get; set; }

        /// <summary>
        /// Gets or sets the purchases
        /// </summary>
        public PurchaseDetailsBySupplierDTO[] Purchases { get; set; }
    }
}
