/*
 * Parameters for a take-out sales order built from a draft: notes, delivery date, draft serial
 * number, address, order type and preferred payment method. DeliveryDate is a non-nullable
 * DateTime here, so it always holds a value, DateTime.MinValue by default, and the order type
 * starts as Table.
 */
using System;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class SalesOrderParamsFromTakeOutDTO
    {
        public SalesOrderParamsFromTakeOutDTO()
        {
            Notes = "";
            DeliveryDate = DateTime.MinValue;
            DraftSerialNumber = new SerialNumberDTO();
            DeliveryAddress = new AddressDTO();
            Type = SalesOrderType.Table;
            PreferredPaymentMethod = new PaymentMethodDTO();
        }

        public string Notes { get; set; }
        public DateTime DeliveryDate { get; set; }
        public SerialNumberDTO DraftSerialNumber { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public SalesOrderType Type { get; set; }
        public PaymentMethodDTO PreferredPaymentMethod { get; set; }
    }
}
