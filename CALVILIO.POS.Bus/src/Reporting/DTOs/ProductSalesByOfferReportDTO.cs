using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// DTO for product sales by offer report
    /// </summary>
    public class ProductSalesByOfferReportDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductSalesByOfferReportDTO"/> class
        /// </summary>
        public ProductSalesByOfferReportDTO()
        {
            // The period bounds default to DateTime.MinValue, so an unfilled period shows as the
            // earliest representable date, never as null.
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            // An empty Sales array is the "no rows" state. Code that reads the report can loop
            // over it without checking for null.
            Sales = new ProductSalesByOfferDTO[0];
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
        public ProductSalesByOfferDTO[] Sales { get; set; }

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
