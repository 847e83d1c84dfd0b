using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// DTO for product sales by customer report.
    /// </summary>
    public class ProductSalesByCustomerReportDTO
    {
        /// <summary>
        /// Initializes an instance of the <see cref="ProductSalesByCustomerReportDTO"/> class.
        /// </summary>
        public ProductSalesByCustomerReportDTO()
        {
            // The period bounds default to DateTime.MinValue. The report starts with both dates
            // equal and no rows until the caller fills them.
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            // An empty array rather than null lets code that reads the report loop over Sales even
            // when no rows were loaded.
            Sales = new ProductSalesByCustomerDTO[0];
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
        public ProductSalesByCustomerDTO[] Sales { get; set; }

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
