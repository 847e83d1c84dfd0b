using System;
using System.Linq;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    
    /// <summary>
    /// Dto for product stock reports
    /// </summary>
    public class ProductStocksDTO
    {
        /// <summary>
        /// Initializes an instance of <see cref="ProductStocksDTO"/> class
        /// </summary>
        public ProductStocksDTO()
        {
            // Identity and name default to 0 and an empty string, so a new row has no null text
            // apart from StockUnit, which is not set here.
            Id = 0;
            Name = "";

            // StockDifference, InitialValue, FinalValue and ValueDifference are computed from
            // these fields on every read. For example, initial 10, final 4 and cost 2.5 give a
            // difference of -6, values of 25 and 10, and a value difference of -15.
            InitialStock = decimal.Zero;
            FinalStock = decimal.Zero;
            
            MinStock = decimal.Zero;
            MaxStock = decimal.Zero;

            // LastPurchase is nullable and starts as null, meaning no purchase is recorded,
            // whereas LastPurchasePrice defaults to 0.
            LastPurchase = null;
            LastPurchasePrice = decimal.Zero;
            // Both stock values are multiplied by this one CostPrice, so the value difference
            // reflects only the change in quantity, never a price change.
            CostPrice = decimal.Zero;

            // Starts empty rather than null. Assigning SupplierIdsRawValue replaces the whole
            // array.
            SupplierIds = Array.Empty<int>();

            FamilyId = 0;
            FamilyName = string.Empty;
            WarehouseId = 0;
            WarehouseName = string.Empty;
            // CategoryIdSummary and CategorySummary are plain strings. Their format is set by
            // whoever fills them.
            CategoryIdSummary = string.Empty;
            SizeId = 0;
            SizeName = string.Empty;
            ColorId = 0;
            ColorName = string.Empty;
            MajorGroupName = string.Empty;
            WarehouseFiscalName = string.Empty;
            CategorySummary = string.Empty;
        }

        #region Product
        /// <summary>
        /// Gets or sets product id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets product name
        /// </summary>
        public string Name { get; set; }
        #endregion Product

        #region Stock
        /// <summary>
        /// Gets or sets product initial stock
        /// </summary>
        public decimal InitialStock { get; set; }

        /// <summary>
        /// Gets or sets product final stock
        /// </summary>
        public decimal FinalStock { get; set; }

        /// <summary>
        /// Gets product stock difference
        /// </summary>
        public decimal StockDifference => FinalStock - InitialStock;

        /// <summary>
        /// Gets or sets product last purchase
        /// </summary>
        public DateTime? LastPurchase { get; set; }

        /// <summary>
        /// Gets or sets product last purchase price
        /// </summary>
        public decimal LastPurchasePrice { get; set; }

        /// <summary>
        /// Gets or sets the cost price used for valorization.
        /// </summary>
        public decimal CostPrice { get; set; }

        /// <summary>
        /// Gets the product initial stock value
        /// </summary>
        public decimal InitialValue => InitialStock * CostPrice;

        /// <summary>
        /// Gets the product final stock value
        /// </summary>
        public decimal FinalValue => FinalStock * CostPrice;

        /// <summary>
        /// Gets the product stock value difference
        /// </summary>
        public decimal ValueDifference => FinalValue - InitialValue;

        /// <summary>
        /// Gets or sets product min stock
        /// </summary>
        public decimal MinStock { get; set; }

        /// <summary>
        /// Gets or sets product max stock
        /// </summary>
        public decimal MaxStock { get; set; }

        /// <summary>
        /// Gets or sets the product suppliers
        /// </summary>
        public int[] SupplierIds { get; set; }
        #endregion

        #region Family
        /// <summary>
        /// Gets or sets product family id
        /// </summary>
        public int FamilyId { get; set; }

        /// <summary>
        /// Gets or sets product family name
        /// </summary>
        public string FamilyName { get; set; }
        #endregion Family

        #region Groups
        public string MajorGroupName { get; set; }
        #endregion Groups

        #region Center
        /// <summary>
        /// Gets or sets warehouse id
        /// </summary>
        public int WarehouseId { get; set; }

        /// <summary>
        /// Gets or sets warehouse name
        /// </summary>
        public string WarehouseName { get; set; }

        /// <summary>
        /// Gets or sets warehouse fiscal name
        /// </summary>
        public string WarehouseFiscalName { get; set; }
        #endregion Center

        #region Categories
        /// <summary>
        /// Gets or sets category Id summary
        /// </summary>
        public string CategoryIdSummary { get; set; }

        /// <summary>
        /// Gets or sets category summary
        /// </summary>
        public string CategorySummary { get; set; }
        #endregion Categories

        #region Colors
        /// <summary>
        /// Gets or sets color name
        /// </summary>
        public string ColorName { get; set; }

        /// <summary>
        /// Gets or sets color id
        /// </summary>
        public int ColorId { get; set; }

        /// <summary>
        /// Gets or sets size name
        /// </summary>
        public string SizeName { get; set; }

        /// <summary>
        /// Gets or sets size id
        /// </summary>
        public int SizeId { get; set; }
        #endregion Sizes

        /// <summary>
        /// Gets or sets product  stock unit
        /// </summary>
        public string StockUnit { get; set; }

        /// <summary>
        /// Write-only, so nothing can read this property back. Setting it rebuilds SupplierIds from
        /// a comma-separated text of ids.
        /// </summary>
        public string SupplierIdsRawValue
        {
            set
            {
                // Empty entries such as those from ",," or a trailing comma are dropped. A null
                // value throws, and any non-numeric entry makes int.Parse throw, leaving
                // SupplierIds unchanged. For example, "3,,7," gives {3, 7}.
                SupplierIds = value.Split(',')
                      .Where(x => !string.IsNullOrEmpty(x))
                      .Select(int.Parse)
                      .ToArray();
            }
        }
    }

    /// <summary>
    /// Product stock report dto.
    /// </summary>
    public class ProductStocksReportDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductStocksReportDTO"/> class.
        /// </summary>
        public ProductStocksReportDTO()
        {
            // Stocks starts as an empty array, so a report with no products can still be looped
            // over.
            Stocks = new ProductStocksDTO[0];
            BusinessName = "";
            Cif = "";
            FiscalName = "";
            From = DateTime.MinValue;
            // Only this report defaults To to the moment of construction rather than
            // DateTime.MinValue, so an unset period runs from MinValue up to now.
            To = DateTime.Now;
        }
        
        public string BusinessName { get; set; }
        public string Cif { get; set; }
        public string FiscalName { get; set; }
        public ProductStocksDTO[] Stocks { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }
}
