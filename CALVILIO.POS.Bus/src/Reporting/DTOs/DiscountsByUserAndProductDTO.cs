/*
 * Holds one row of a discounts report: a user, an invoice given by serie and number, a sale
 * format, its quantity and price, and the discount's type, value and gross and net amounts. The
 * constructor sets every field to zero, an empty string or DateTime.MinValue, so no string starts
 * null.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class DiscountsByUserAndProductDTO
    {
        public DiscountsByUserAndProductDTO()
        {
            UserId = 0;
            UserName = "";
            BusinessDay = DateTime.MinValue;
            InvoiceSerie = "";
            InvoiceNumber = 0;
            SaleFormatId = 0;
            SaleFormatName = "";
            Quantity = decimal.Zero;
            Price = decimal.Zero;
            // DiscountType is a plain string, not an enum, so any text a caller stores is kept as
            // is.
            DiscountType = "";
            DiscountValue = decimal.Zero;
            DiscountGrossAmount = decimal.Zero;
            DiscountNetAmount = decimal.Zero;
        }

        public int UserId { get; set; }  
        public string UserName { get; set; }  
        public DateTime BusinessDay { get; set; }  
        public string InvoiceSerie { get; set; }  
        public int InvoiceNumber { get; set; }  
        public int SaleFormatId { get; set; }  
        public string SaleFormatName { get; set; }  
        public decimal Quantity { get; set; }  
        public decimal Price { get; set; }  
        public decimal DiscountGrossAmount { get; set; }  
        public decimal DiscountNetAmount { get; set; }
        public string DiscountType { get; set; }
        public decimal DiscountValue { get; set; }
    }
}
