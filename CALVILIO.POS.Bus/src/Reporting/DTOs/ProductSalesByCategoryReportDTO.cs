using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// DTO for product sales by category report DTO
    /// </summary>
    public class ProductSalesByCategoryReportDTO
    {
        /// <summary>
        /// Initializes an instance of the <see cref="ProductSalesByCategoryReportDTO"/> class
        /// </summary>
        public ProductSalesByCategoryReportDTO()
        {
            // Both period bounds start at DateTime.MinValue, so a report whose period was never
            // filled in shows the earliest representable date rather than null.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            // Sales starts as an empty array rather than null, so code that reads the report can
            // count or loop over rows without a null check.
            Sales = new ProductSalesByCategoryDTO[0];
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
        public ProductSalesByCategoryDTO[] Sales { get; set; }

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
