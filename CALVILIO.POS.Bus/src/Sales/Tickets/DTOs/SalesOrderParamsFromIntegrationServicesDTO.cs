/*
 * Parameters for creating a sales order from integration services: payments, notes, an optional
 * delivery date, prepaid amount, a serial number supplied by the caller, print flag, delivery
 * address, preparation scheduling, order type, creation date, business day and the customer's
 * document number. By default it is a table order with no payments, no prepayment and no delivery
 * date, and both dates start at DateTime.MinValue.
 */
using System;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class SalesOrderParamsFromIntegrationServicesDTO
    {
        public SalesOrderParamsFromIntegrationServicesDTO()
        {
            Payments = new PaymentDTO[0];
            Notes = "";
            DeliveryDate = null;
            PrepayAmount = 0;
            SerialNumber = new SerialNumberDTO();
            ShouldPrint = false;
            DeliveryAddress = new AddressDTO();
            SchedulePreparation = false;
            Type = SalesOrderType.Table;
            CreationDate = DateTime.MinValue;
            BusinessDay = DateTime.MinValue;
            CustomerDocumentNumber = string.Empty;
        }

        public PaymentDTO[] Payments { get; set; }
        public string Notes { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public decimal PrepayAmount { get; set; }
        public SerialNumberDTO SerialNumber { get; set; }
        public bool ShouldPrint { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public bool SchedulePreparation { get; set; }
        public SalesOrderType Type { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime BusinessDay { get; set; }
        public string CustomerDocumentNumber { get; set; }
    }
}
