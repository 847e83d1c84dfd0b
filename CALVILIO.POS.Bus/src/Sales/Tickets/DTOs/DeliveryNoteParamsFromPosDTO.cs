/*
 * Carries delivery note data from the POS: reason, payments and prepaid amount, refund and print
 * flags, delivery address, draft serial number, customer document number and related sales orders.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class DeliveryNoteParamsFromPosDTO
    {
        public DeliveryNoteParamsFromPosDTO()
        {
            Reason = "";
            ShouldPrint = false;
            IsRefund = false;
            Payments = new PaymentDTO[0];
            PrepayAmount = 0;
            DeliveryAddress = new AddressDTO();
            DraftSerialNumber = new SerialNumberDTO();
            CustomerDocumentNumber = string.Empty;
            // Every collection and object starts empty rather than null. Array.Empty supplies a
            // shared zero-length array of SalesOrderDTO.
            RelatedSalesOrders = Array.Empty<SalesOrderDTO>();
        }

        public string Reason { get; set; }
        public bool ShouldPrint { get; set; }
        public PaymentDTO[] Payments { get; set; }
        public decimal PrepayAmount { get; set; }
        public bool IsRefund { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public SerialNumberDTO DraftSerialNumber { get; set; }
        public string CustomerDocumentNumber { get; set; }
        public SalesOrderDTO[] RelatedSalesOrders { get; set; }
    }
}
