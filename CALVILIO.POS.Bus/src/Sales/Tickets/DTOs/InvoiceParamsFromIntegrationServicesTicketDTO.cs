/*
 * Payment input for invoicing a single integration-services ticket: paid amount, payment method
 * id, tip and extra text, which start at zero or empty.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class InvoiceParamsFromIntegrationServicesTicketDTO
    {
        public InvoiceParamsFromIntegrationServicesTicketDTO()
        {
            PaidAmount = 0;
            PaymentMethodId = 0;
            TipAmount = 0;
            ExtraInformation = String.Empty;
        }

        public decimal PaidAmount { get; set; }
        public int PaymentMethodId { get; set; }
        public decimal TipAmount { get; set; }
        public string ExtraInformation { get; set; }
    }
}
