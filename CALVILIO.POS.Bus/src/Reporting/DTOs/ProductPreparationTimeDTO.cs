/*
 * Holds preparation time figures for a family and sale format: minimum, average and maximum times
 * in minutes, a quantity and a preparation count. All fields start at zero or an empty string.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class ProductPreparationTimeDTO
    {
        public ProductPreparationTimeDTO()
        {
            FamilyId = 0;
            FamilyName = "";
            SaleFormatId = 0;
            SaleFormatName = "";
            MinTimeInMinutes = decimal.Zero;
            AvgTimeInMinutes = decimal.Zero;
            MaxTimeInMinutes = decimal.Zero;
            Quantity = decimal.Zero;
            PreparationCount = 0;
        }

        public int FamilyId { get; set; }
        public string FamilyName { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public decimal MinTimeInMinutes { get; set; }
        /// <summary>
        /// The times are decimals, so fractions of a minute are kept; for example, 2.5 means two
        /// and a half minutes.
        /// </summary>
        public decimal AvgTimeInMinutes { get; set; }
        public decimal MaxTimeInMinutes { get; set; }
        public decimal Quantity { get; set; }
        public int PreparationCount { get; set; }
    }
}
