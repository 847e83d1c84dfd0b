using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// DTO for product sales by sale center report DTO
    /// </summary>
    public class ProductSalesBySaleCenterDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductSalesBySaleCenterDTO"/> class
        /// </summary>
        public ProductSalesBySaleCenterDTO()
        {
            // Every id starts at 0 and every name at an empty string, so a row that was only
            // partly mapped still has no null text fields.
            ProductId = 0;
            ProductName = string.Empty;
            SaleCenterId = 0;
            SaleCenterName = string.Empty;
            TotalQuantity = 0;
            // TotalQuantity and NetAmount are decimal, so quantities may be fractional and amounts
            // keep their exact decimal digits.
            NetAmount = 0;
            SaleFormatId = 0;
            // The sale format name is empty until set. A row is therefore identified by product,
            // sale center and sale format id together.
            SaleFormatName = "";
        }

        /// <summary>
        /// Gets or sets the product id
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the product name
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the sale center id
        /// </summary>
        public int SaleCenterId { get; set; }

        /// <summary>
        /// Gets or sets the sale center name
        /// </summary>
        public string SaleCenterName { get; set; }

        /// <summary>
        /// Gets or sets the total product quantity
        /// </summary>
        public decimal TotalQuantity { get; set; }

        /// <summary>
        /// Gets or sets the net product amount
        /// </summary>
        public decimal NetAmount { get; set; }

        /// <summary>
        /// Gets or sets the sale format id
        /// </summary>
        public int SaleFormatId { get; set; }

        /// <summary>
        /// Gets or sets the sale format name
        /// </summary>
        public string SaleFormatName { get; set; }
    }

    /// <summary>
    /// DTO for product sales by sale center report
    /// </summary>
    public class ProductSalesBySaleCenterReportDTO
    {
        /// <summary>
        /// Initializes an instance of the <see cref="ProductSalesBySaleCenterReportDTO"/> class
        /// </summary>
        public ProductSalesBySaleCenterReportDTO()
        {
            // Period bounds default to DateTime.MinValue until the caller sets them. No check here
            // requires From to come before To.
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            // Sales starts empty rather than null. One row per product, sale center and sale
            // format combination is expected to fill it.
            Sales = new ProductSalesBySaleCenterDTO[0];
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
        /// Gets or sets the product sales
        /// </summary>
        public ProductSalesBySaleCenterDTO[] Sales { get; set; }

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
