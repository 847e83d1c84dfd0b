using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// DTO for product sales by user report.
    /// </summary>
    public class ProductSalesByUserReportDTO
    {
        /// <summary>
        /// Initializes an instance of the <see cref="ProductSalesByUserReportDTO"/> class.
        /// </summary>
        public ProductSalesByUserReportDTO()
        {
            // Both period bounds start at DateTime.MinValue and are not checked against each other
            // anywhere in this class.
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            // Sales starts as an empty array, so a report with no sales in the period still
            // exposes a usable, zero-length list.
            Sales = new ProductSalesByUserDTO[0];
        }

        /// <summary>
        /// Gets or sets the period ending.
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets or sets the period beginning.
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets or sets the product sales.
        /// </summary>
        public ProductSalesByUserDTO[] Sales { get; set; }

        /// <summary>
        /// Gets or sets the company description.
        /// </summary>
        public string CompanyDescription { get; set; }

        /// <summary>
        /// Gets or sets the company details.
        /// </summary>
        public string CompanyDetails { get; set; }
    }
}
