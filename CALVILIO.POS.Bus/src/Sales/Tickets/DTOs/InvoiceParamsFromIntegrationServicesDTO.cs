/*
 * Parameters for creating an invoice from integration services: a serial number supplied by the
 * caller, payments, buyer, business day and creation date, and an optional related invoice. The
 * constructor does not set DocumentType or ShouldPrint, so they start at their defaults: the
 * enum's zero value and false.
 */
using System;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class InvoiceParamsFromIntegrationServicesDTO
    {
        public InvoiceParamsFromIntegrationServicesDTO()
        {
            Payments = new PaymentDTO[0];
            SerialNumber = new SerialNumberDTO();
            RelatedInvoiceId = null;
            BusinessDay = DateTime.MinValue;
            CreationDate = DateTime.MinValue;
            Customer = new BuyerCustomerDTO();
        }

        public BuyerCustomerDTO Customer { get; set; }
        public PaymentDTO[] Payments { get; set; }
        public SerialNumberDTO SerialNumber { get; set; }
        public DateTime BusinessDay { get; set; }
        public DateTime CreationDate { get; set; }
        public int? RelatedInvoiceId { get; set; }
        public DocumentType DocumentType { get; set; }
        public bool ShouldPrint { get; set; }
    }
}
