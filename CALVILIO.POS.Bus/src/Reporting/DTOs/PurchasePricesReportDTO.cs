using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// DTO for purchase prices report DTO
    /// </summary>
    public class PurchasePricesDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchasePricesDTO"/> class
        /// </summary>
        public PurchasePricesDTO()
        {
            // Text fields start empty. UnitToBaseFactor starts at 0, so any conversion that uses
            // it before it is set gives zero.
            ProductId = 0;
            ProductName = "";
            FamilyName = "";
            UnitId = 0;
            UnitName = "";
            UnitToBaseFactor = 0M;
            PurchaseConditionSupplierReference = "";
            // These nullable fields are still initialised to 0 or DateTime.MinValue, so a new row
            // never holds null until a caller assigns null explicitly.
            PurchaseConditionPrice = 0M;
            PurchaseConditionCashDiscount = 0M;
            PurchaseConditionDiscountPercentage = 0M;
            // LastPurchaseDate is DateTime? but defaults to MinValue, not null. Code checking for
            // "no purchase" must test for both.
            LastPurchaseDate = DateTime.MinValue;
            LastPurchaseQuantity = 0M;
            LastPurchaseTotalAmount = 0M;
            // TotalQuantity, TotalAmount and ActualStock are not nullable, so a product with no
            // purchases or stock reads as 0.
            TotalQuantity = 0M;
            TotalAmount = 0M;
            MinStock = 0M;
            MaxStock = 0M;
            ActualStock = 0;
        }

        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string FamilyName { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public decimal UnitToBaseFactor { get; set; }
        public string PurchaseConditionSupplierReference { get; set; }
        /// <summary>
        /// Unlike the non-nullable totals, the purchase-condition values may be null when a caller
        /// assigns null.
        /// </summary>
        public decimal? PurchaseConditionPrice { get; set; }
        public decimal? PurchaseConditionCashDiscount { get; set; }
        public decimal? PurchaseConditionDiscountPercentage { get; set; }
        public DateTime? LastPurchaseDate { get; set; }
        public decimal? LastPurchaseQuantity { get; set; }
        public decimal? LastPurchaseTotalAmount { get; set; }
        public decimal TotalQuantity { get; set; }
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// Min and max stock are nullable here but plain decimals in ProductStocksDTO. Copying from
        /// here to there needs a null fallback.
        /// </summary>
        public decimal? MinStock { get; set; }
        public decimal? MaxStock { get; set; }
        public decimal ActualStock { get; set; }
    }

    /// <summary>
    /// DTO for the purchase prices report DTO
    /// </summary>
    public class PurchasePricesReportDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchasePricesReportDTO"/> class
        /// </summary>
        public PurchasePricesReportDTO()
        {
            // Both period bounds default to DateTime.MinValue. SupplierPurchases starts empty
            // rather than null.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            SupplierPurchases = new PurchasePricesDTO[0];
            BusinessName = string.Empty;
            // The supplier's fiscal name, business name and CIF are not set here and stay null
            // until assigned, unlike the company texts.
            FiscalName = string.Empty;
        }

        /// <summary>
        /// Gets or sets the period beginning
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets or sets the period ending
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets or sets the supplier purchases
        /// </summary>
        public PurchasePricesDTO[] SupplierPurchases { get; set; }

        /// <summary>
        /// Gets or sets the business name
        /// </summary>
        public string BusinessName { get; set; }

        /// <summary>
        /// Gets or sets the fiscal name
        /// </summary>
        public string FiscalName { get; set; }

        /// <summary>
        /// Gets or sets the supplier fiscal name
        /// </summary>
        public string SupplierFiscalName { get; set; }

        /// <summary>
        /// Gets or sets the supplier business name
        /// </summary>
        public string SupplierBusinessName { get; set; }

        /// <summary>
        /// Gets or sets the supplier CIF
        /// </summary>
        public string SupplierCIF { get; set; }
    }
}
