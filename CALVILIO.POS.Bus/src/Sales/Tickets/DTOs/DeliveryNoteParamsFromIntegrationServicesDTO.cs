/*
 * Carries delivery note data: a reason, delivery address, serial number, creation and business
 * dates, an optional related note id, a customer document number, and print and invoice flags.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class DeliveryNoteParamsFromIntegrationServicesDTO
    {
        public DeliveryNoteParamsFromIntegrationServicesDTO()
        {
            Reason = "";
            InvoiceCanBeEmitted = false;
            DeliveryAddress = new AddressDTO();
            SerialNumber = new SerialNumberDTO();
            // DateTime.MinValue marks both dates as unset. ShouldPrint is not assigned and stays
            // false.
            BusinessDay = DateTime.MinValue;
            CreationDate = DateTime.MinValue;
            // Null means no related note id is given.
            RelatedNoteId = null;
            CustomerDocumentNumber = string.Empty;
        }

        public string Reason { get; set; }
        public bool InvoiceCanBeEmitted { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public SerialNumberDTO SerialNumber { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime BusinessDay { get; set; }
        public int? RelatedNoteId { get; set; }
        public bool ShouldPrint { get; set; }
        public string CustomerDocumentNumber { get; set; }
    }
}
