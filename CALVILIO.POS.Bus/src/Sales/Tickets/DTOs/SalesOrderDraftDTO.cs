/*
 * Draft state of a sales order: an optional delivery date, notes, serial number, delivery address,
 * a flag for scheduling preparation, the order type and a preferred payment method. It starts as a
 * table order with no delivery date, no scheduled preparation and empty nested objects.
 */
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Common.Ordering;
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class SalesOrderDraftDTO
    {
        public SalesOrderDraftDTO()
        {
            DeliveryDate = null;
            Notes = "";
            SerialNumber = new SerialNumberDTO();
            DeliveryAddress = new AddressDTO();
            SchedulePreparation = false;
            Type = SalesOrderType.Table;
            PreferredPaymentMethod = new PaymentMethodDTO();
        }

        public DateTime? DeliveryDate { get; set; }
        public string Notes { get; set; }
        public SerialNumberDTO SerialNumber { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public bool SchedulePreparation { get; set; }
        public SalesOrderType Type { get; set; }
        public PaymentMethodDTO PreferredPaymentMethod { get; set; }
    }
}
