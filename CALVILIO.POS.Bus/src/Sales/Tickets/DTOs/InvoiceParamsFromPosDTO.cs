/*
 * Parameters the point of sale sends to invoice a ticket: payments, ticket and gift-ticket print
 * flags, invoice type, an optional related invoice and the buyer. By default it is a standard
 * invoice with no payments, no printing and no related invoice.
 */
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class InvoiceParamsFromPosDTO
    {
        public InvoiceParamsFromPosDTO()
        {
            Payments = new PaymentDTO[0];
            PrintTicket = false;
            InvoiceType = DocumentType.StandardInvoice;
            RelatedInvoiceId = null;
            PrintGiftTicket = false;
            BuyerCustomer = new BuyerCustomerDTO();
        }

        public PaymentDTO[] Payments { get; set; }
        public bool PrintTicket { get; set; }
        public DocumentType InvoiceType { get; set; }
        public int? RelatedInvoiceId { get; set; }
        public bool PrintGiftTicket { get; set; }
        public BuyerCustomerDTO BuyerCustomer { get; set; }
    }
}
