/*
 * Parameters to start a take-out order: order type, customer, delivery address and delivery date.
 * The defaults are TakeAway, an empty customer and address, and DateTime.MinValue.
 */
using System;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class StartTakeOutOrderParamsDTO
    {
        public StartTakeOutOrderParamsDTO()
        {
            Type = SalesOrderType.TakeAway;
            Customer = new BuyerCustomerDTO();
            DeliveryAddress = new AddressDTO();
            DeliveryDate = DateTime.MinValue;
        }

        public SalesOrderType Type { get; set; }
        public BuyerCustomerDTO Customer { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public DateTime DeliveryDate { get; set; }
    }
}
