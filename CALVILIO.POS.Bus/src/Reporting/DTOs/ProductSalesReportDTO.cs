using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// DTO for product sales
    /// </summary>
    public class ProductSalesDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductSalesDTO" />
        /// </summary>
        public ProductSalesDTO()
        {
            // Each row is grouped by family, product, sale format, size and color. Ids default to
            // 0 and names to an empty string.
            FamilyId = 0;
            FamilyName = string.Empty;

            ProductId = 0;
            ProductName = string.Empty;

            SaleFormatId = 0;
            SaleFormatName = string.Empty;

            // The 0M literals make the decimal type explicit. Cost, net and gross totals stay
            // exact, and a row with no sales reads as all zeros.
            ProductQuantity = 0M;
            ProductCostAmount = 0M;
            // Net and gross are kept separately because the class never derives one from the
            // other. Whoever fills the row must set both.
            ProductNetAmount = 0M;
            ProductGrossAmount = 0M;

            // Size and color default to id 0 with an empty name, which is also how a row without a
            // size or color looks.
            SizeId = 0;
            SizeName = string.Empty;

            ColorId = 0;
            ColorName = string.Empty;

            // The barcode defaults to an empty string, never null, so it can be printed or
            // compared without a null check.
            ProductBarcode = string.Empty;
        }

        /// <summary>
        /// Gets or sets the product family id
        /// </summary>
        public int FamilyId { get; set; }

        /// <summary>
        /// Gets or sets the product family name
        /// </summary>
        public string FamilyName { get; set; }

        /// <summary>
        /// Gets or sets the sale format id
        /// </summary>
        public int SaleFormatId { get; set; }

        /// <summary>
        /// Gets or sets the sale format name
        /// </summary>
        public string SaleFormatName { get; set; }

        /// <summary>
        /// Gets or sets the product id
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the product name
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the total cost amount of product
        /// </summary>
        public decimal ProductCostAmount { get; set; }

        /// <summary>
        /// Gets or sets the total net amount of product
        /// </summary>
        public decimal ProductNetAmount { get; set; }

        /// <summary>
        /// Gets or sets the total gross amount of product
        /// </summary>
        public decimal ProductGrossAmount { get; set; }

        /// <summary>
        /// Gets or sets the product quantity
        /// </summary>
        public decimal ProductQuantity { get; set; }

        /// <summary>
        /// Gets or sets the size id
        /// </summary>
        public int SizeId { get; set; }

        /// <summary>
        /// Gets or sets the size name
        /// </summary>
        public string SizeName { get; set; }

        /// <summary>
        /// Gets or sets the color id
        /// </summary>
        public int ColorId { get; set; }

        /// <summary>
        /// Gets or sets the color name
        /// </summary>
        public string ColorName { get; set; }

        /// <summary>
        /// Gets or sets product barcode
        /// </summary>
        public string ProductBarcode { get; set; }
    }

    /// <summary>
    /// DTO for product sales by family
    /// </summary>
    public class ProductSalesReportDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductSalesReportDTO"/>
        /// </summary>
        public ProductSalesReportDTO()
        {
            // The period bounds default to DateTime.MinValue. This report, unlike the stock
            // report, also leaves To at MinValue.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            // An empty Sales array means the period had no rows. It is never null after
            // construction unless a caller assigns null.
            Sales = new ProductSalesDTO[0];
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
        /// Gets or sets the product sales
        /// </summary>
        public ProductSalesDTO[] Sales { get; set; }

        /// <summary>
        /// Gets or sets the company description
        /// </summary>
        public string CompanyDescription { get; set; }

        /// <summary>
        /// Gets or sets the company details
        /// </summary>
        public string CompanyDetails { get; set; }
    }
}
