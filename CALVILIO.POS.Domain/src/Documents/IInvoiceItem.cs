/*
 * Describes the data an invoice is built from: the sale centre, the customer, the amount with and
 * without discounts, the source ticket's id, global id and type, its lines, payments and offers.
 */
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Restaurant;
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Documents
{
    public interface IInvoiceItem
    {
        int SaleCenterId { get; }
        BuyerCustomer Customer { get; }
        AbstractAmount Amount { get; }
        AbstractAmount AmountWithoutDiscounts { get; }
        int TicketId { get; }
        Guid TicketGlobalId { get; }
        TicketType TicketType { get; }
        IEnumerable<TicketLine> Lines { get; }
        Payments Payments { get; }
        IEnumerable<Offer> Offers { get; }

        /// <summary>
        /// Replaces the buyer data held by the item with the new customer data.
        /// </summary>
        void UpdateCustomerData(BuyerCustomer newCustomerData);

        /// <summary>
        /// The loyalty part of the contract: a presence flag, a submit call that takes the printer
        /// text, and that text read back.
        /// </summary>
        bool HasLoyaltyInfo { get; }
        void LoyaltyInfoSubmitted(string printerText);
        string LoyaltyInfoPrinterText { get; }
    }
}
