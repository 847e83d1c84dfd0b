/*
 * Holds one row per user and discount, with the discount's name and type, an amount and a count.
 * Every field starts at zero or an empty string.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class DiscountsByUserAndTypeDTO
    {
        public DiscountsByUserAndTypeDTO()
        {
            UserId = 0;
            UserName = "";
            DiscountName = "";
            DiscountType = "";
            DiscountAmount = decimal.Zero;
            DiscountCount = 0;
        }

        public int UserId { get; set; }  
        public string UserName { get; set; }  
        public string DiscountName { get; set; }
        public string DiscountType { get; set; } 
        public decimal DiscountAmount { get; set; }  
        public int DiscountCount { get; set; }
    }
}
