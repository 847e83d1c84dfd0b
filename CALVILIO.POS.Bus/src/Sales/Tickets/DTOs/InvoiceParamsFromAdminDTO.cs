/*
 * Parameters for creating an invoice from the admin side: payments, invoice type, an optional
 * related invoice, point-of-sale id, business day, creation date and buyer. Payments starts as an
 * empty array. RelatedInvoiceId starts as null, so there is no related invoice unless one is set.
 */
using System;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class InvoiceParamsFromAdminDTO
    {
        public InvoiceParamsFromAdminDTO()
        {
            Payments = new PaymentDTO[0];
            InvoiceType = DocumentType.StandardInvoice;
            RelatedInvoiceId = null;
            PosId = 0;
            BusinessDay = DateTime.MinValue;
            CreationDate = DateTime.MinValue;
            BuyerCustomer = new BuyerCustomerDTO();
        }

        public PaymentDTO[] Payments { get; set; }
        public DocumentType InvoiceType { get; set; }
        public int? RelatedInvoiceId { get; set; }
        public int PosId { get; set; }
        public DateTime BusinessDay { get; set; }
        public DateTime CreationDate { get; set; }
        public BuyerCustomerDTO BuyerCustomer { get; set; }
        
    }
}
