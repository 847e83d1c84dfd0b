/*
 * Parameters for creating a delivery note from an integration-services ticket: creation date,
 * delivery address, notes, print and invoice flags, and the customer's document number. The
 * defaults are DateTime.MinValue, a new empty address, empty strings and both flags false, so no
 * reference member starts null.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class DeliveryNoteParamsFromIntegrationServicesTicketDTO
    {
        public DeliveryNoteParamsFromIntegrationServicesTicketDTO()
        {
            CreationDate = DateTime.MinValue;
            DeliveryAddress = new AddressDTO();
            Notes = String.Empty;
            ShouldPrint = false;
            InvoiceCanBeEmitted = false;
            CustomerDocumentNumber = String.Empty;
        }

        public DateTime CreationDate { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public string Notes { get; set; }
        public bool ShouldPrint { get; set; }
        public bool InvoiceCanBeEmitted { get; set; }
        public string CustomerDocumentNumber { get; set; }
    }
}
