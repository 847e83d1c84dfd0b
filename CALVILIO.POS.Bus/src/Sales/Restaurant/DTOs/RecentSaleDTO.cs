/*
 * Describes one recent sale line: business day, sale format, size, color, family, quantity,
 * addins, pricing figures, user and menu tag. The full constructor copies each argument straight
 * into its property except the addins. Those arrive as one comma-joined string and are split into
 * an array. The parameterless constructor instead sets empty strings, zeros and DateTime.MinValue.
 */
using System;
using System.Linq;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class RecentSaleDTO
    {
        public RecentSaleDTO(DateTime businessDay, int saleFormatId, string saleFormatName, int sizeId, string sizeName, int colorId, string colorName, string familyName, decimal quantity, string jointAddins, decimal price, decimal cashDiscount, decimal discountRate, decimal totalAmount, string userName, string menuTag)
        {
            BusinessDay = businessDay;
            FamilyName = familyName;
            SaleFormatId = saleFormatId;
            SaleFormatName = saleFormatName;
            SizeId = sizeId;
            SizeName = sizeName;
            ColorId = colorId;
            ColorName = colorName;
            Quantity = quantity;
            // The string is split on commas, empty pieces are dropped and each piece is trimmed.
            // For example, "Cheese,,Bacon " gives ["Cheese", "Bacon"], but "Cheese, ,Bacon" keeps
            // a blank entry, because the space-only piece is not empty until it is trimmed.
            // jointAddins must not be null, or Split throws.
            Addins = jointAddins.Split(new []{","}, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
            Price = price;
            CashDiscount = cashDiscount;
            DiscountRate = discountRate;
            TotalAmount = totalAmount;
            UserName = userName;
            MenuTag = menuTag;
        }

        /// <summary>
        /// Every string starts empty rather than null, and Addins starts as a zero-length array.
        /// </summary>
        public RecentSaleDTO()
        {
            BusinessDay = DateTime.MinValue;
            FamilyName = String.Empty;
            SaleFormatId = 0;
            SaleFormatName = String.Empty;
            Quantity = 0;
            Addins = new string[0];
            Price = 0;
            CashDiscount = 0;
            DiscountRate = 0;
            TotalAmount = 0;
            UserName = String.Empty;
            MenuTag = String.Empty;
            ColorId = 0;
            ColorName = String.Empty;
            SizeId = 0;
            SizeName = String.Empty;
        }

        public DateTime BusinessDay { get; set; }
        public string FamilyName { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public int SizeId { get; set; }
        public string SizeName { get; set; }
        public int ColorId { get; set; }
        public string ColorName { get; set; }
        public decimal Quantity { get; set; }
        public string[] Addins { get; set; }
        public decimal Price { get; set; }
        public decimal CashDiscount { get; set; }
        public decimal DiscountRate { get; set; }
        public decimal TotalAmount { get; set; }
        public string UserName { get; set; }
        public string MenuTag { get; set; }
    }
}
