using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    
    /// <summary>
    /// DTO for product sales by time frame report DTO
    /// </summary>
    public class ProductSalesByTimeFrameDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductSalesByTimeFrameDTO"/> class
        /// </summary>
        public ProductSalesByTimeFrameDTO()
        {
            // All ids, including TimeFrameGroupId, start at 0, and all names start empty, so no
            // text field is null after construction.
            ProductId = 0;
            ProductName = string.Empty;
            TimeFrameGroupId = 0;
            TimeFrameName = string.Empty;
            // Quantity and amount are decimal, so fractional quantities and exact currency amounts
            // are kept without floating-point rounding.
            TotalQuantity = 0;
            NetAmount = 0;
            SaleFormatId = 0;
            SaleFormatName = "";
            // TimeFrameIndex starts at 0 like every other row. Rows only sort in time-slot order
            // once the filler sets distinct indexes; names alone would sort alphabetically.
            TimeFrameIndex = 0;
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
        /// Gets or sets the time frame id
        /// </summary>
        public int TimeFrameGroupId { get; set; }

        /// <summary>
        /// Gets or sets the time frame name
        /// </summary>
        public string TimeFrameName { get; set; }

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

        /// <summary>
        /// Gets or sets the time frame index (useful to order records)
        /// </summary>
        public int TimeFrameIndex { get; set; }
    }

    /// <summary>
    /// DTO for product sales by time frame report
    /// </summary>
    public class ProductSalesByTimeFrameReportDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductSalesByTimeFrameReportDTO"/> class
        /// </summary>
        public ProductSalesByTimeFrameReportDTO()
        {
            // The period bounds default to DateTime.MinValue, so an unset period reads as the
            // earliest representable date.
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            // An empty array rather than null, so code that reads the report can sort rows by
            // TimeFrameIndex and loop over them with no null check.
            Sales = new ProductSalesByTimeFrameDTO[0];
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
        public ProductSalesByTimeFrameDTO[] Sales { get; set; }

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
