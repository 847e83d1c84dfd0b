/*
 * Builds a TaxTable for a sales ticket, an incoming delivery note or a purchase order. Each method
 * follows the same steps: create the table, accumulate every line, ask the table for the cash
 * discount rate that matches the document's cash discount amount, apply the document discounts,
 * and return the table. Tickets round to 2 decimals and follow the ticket type for VAT-included
 * prices. Purchase documents use 5 decimals and prices without VAT.
 */
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Accounting
{
    public static class TaxTableExtensions
    {
        public static TaxTable CreateTaxTable(this Ticket ticket)
        {
            // Prices count as VAT-included only when the ticket type is VatIncluded. The surcharge
            // follows the ticket's own flag.
            var taxTable = new TaxTable(ticket.TicketType== Common.Restaurant.TicketType.VatIncluded, ticket.ApplySurcharge, precision: 2);

            foreach (var line in ticket.Lines)
            {
                // Starts from the line's cash discount amount. Each Accumulate call reports
                // through its out value how much of that discount it applied, so what is left
                // after the product and its addins is the part not yet spread.
                var sumOfDistributedCashDiscount = line.CashDiscount;
                decimal cashDiscountApplied;
                var product = line.Product; 

                taxTable.Accumulate(product.VatId, product.VatRate, product.SurchargeRate, product.Price, line.Quantity, line.DiscountRate, line.CashDiscountRate, out cashDiscountApplied);
                sumOfDistributedCashDiscount -= cashDiscountApplied;

                foreach (var addin in line.Addins)
                {
                    // Addins are taxed at their own VAT and surcharge rates, but they take the
                    // line's quantity and discount rates.
                    taxTable.Accumulate(addin.VatId, addin.VatRate, addin.SurchargeRate, addin.Price, line.Quantity, line.DiscountRate, line.CashDiscountRate, out cashDiscountApplied);
                    sumOfDistributedCashDiscount -= cashDiscountApplied;
                }
                
                // Any remainder goes in as one unit priced at minus the remainder, taxed at the
                // product's rates, with no discounts. For example, a cash discount of 1.00 of
                // which the product applies 0.67 and an addin 0.32 leaves 0.01, added as price
                // -0.01 with quantity 1.
                if (sumOfDistributedCashDiscount != 0)
                {
                    taxTable.Accumulate(product.VatId, product.VatRate, product.SurchargeRate, -sumOfDistributedCashDiscount, 1, 0, 0);
                }
            }

            // This is requested only after every line has been accumulated and before
            // ApplyDiscounts. The ticket-level discount rate then goes into ApplyDiscounts
            // together with this effective cash discount rate.
            var effectiveCashDiscountRate = taxTable.GetCashDiscountRateIfWereApplied(ticket.DiscountRate, ticket.CashDiscount);

            taxTable.ApplyDiscounts(ticket.DiscountRate, effectiveCashDiscountRate);

            return taxTable;
        }

        public static TaxTable CreateTaxTable(this IncomingDeliveryNote note)
        {

            // Purchase lines have no addins and no remainder step. Each line is accumulated once
            // with its purchase-unit price and quantity.
            var taxTable = new TaxTable(false, note.ApplySurcharge, precision: 5);

            foreach (var line in note.Lines)
            {
                var purchasedProduct = line.Product;

                taxTable.Accumulate(purchasedProduct.VatId, purchasedProduct.VatRate, purchasedProduct.SurchargeRate, line.PricePerPurchaseUnit, line.QuantityInPurchaseUnit, line.DiscountRate, line.CashDiscountRate);
            }
            
            var effectiveCashDiscountRate = taxTable.GetCashDiscountRateIfWereApplied(note.DiscountRate, note.CashDiscount);

            taxTable.ApplyDiscounts(note.DiscountRate, effectiveCashDiscountRate);

            return taxTable;
        }

        public static TaxTable CreateTaxTable(this PurchaseOrder order)
        {
            var taxTable = new TaxTable(false, order.ApplySurcharge, precision: 5);

            foreach (var line in order.Lines)
            {
                var purchasedProduct = line.Product;

                // Uses the ordered quantity, so the table reflects what was ordered.
                taxTable.Accumulate(purchasedProduct.VatId, purchasedProduct.VatRate, purchasedProduct.SurchargeRate, line.PricePerPurchaseUnit, line.OrderedQuantityInPurchaseUnit, line.DiscountRate, line.CashDiscountRate);
            }
            
            var effectiveCashDiscountRate = taxTable.GetCashDiscountRateIfWereApplied(order.DiscountRate, order.CashDiscount);

            taxTable.ApplyDiscounts(order.DiscountRate, effectiveCashDiscountRate);

            return taxTable;
        }
    }
    
}
