/*
 * Parameters the POS sends to create a sales order from the draft named by DraftSerialNumber. They
 * carry payments, notes, an optional delivery date, prepayment, address, scheduling, print and
 * refund flags, and the customer's document number. Every value starts empty, zero, null or false,
 * and unlike the integration variant it carries no order type and no dates.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class SalesOrderParamsFromPosDTO
    {
        public SalesOrderParamsFromPosDTO()
        {
            Payments = new PaymentDTO[0];
            Notes = "";
            DeliveryDate = null;
            PrepayAmount = 0;
            DraftSerialNumber = new SerialNumberDTO();
            DeliveryAddress = new AddressDTO();
            SchedulePreparation = false;
            ShouldPrint = false;
            CustomerDocumentNumber = string.Empty;
            IsRefund = false;
        }

        public PaymentDTO[] Payments { get; set; }
        public string Notes { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public decimal PrepayAmount { get; set; }
        public SerialNumberDTO DraftSerialNumber { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public bool SchedulePreparation { get; set; }
        public bool ShouldPrint { get; set; }
        public string CustomerDocumentNumber { get; set; }
        public bool IsRefund { get; set; }
    }
}
