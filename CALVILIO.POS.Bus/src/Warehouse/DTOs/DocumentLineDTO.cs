/*
 * Holds the pricing inputs of one document line: VAT id and rate, surcharge rate, unit price,
 * quantity, percentage discount and cash discount. All of them are zero on construction, and the
 * type carries no computation of its own.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class DocumentLineDTO
    {
        public DocumentLineDTO()
        {
            VatId = 0;
            VatRate = 0;
            SurchargeRate = 0;
            Price = 0;
            Quantity = 0;
            DiscountPercentage = 0;
            CashDiscount = 0;
        }

        public int VatId { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        public decimal DiscountPercentage { get; set; }
        public decimal CashDiscount { get; set; }
    }
}
