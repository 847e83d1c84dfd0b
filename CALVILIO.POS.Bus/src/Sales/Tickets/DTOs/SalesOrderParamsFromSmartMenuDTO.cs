/*
 * Parameters for creating a sales order from SmartMenu: notes, an optional delivery date, address
 * and order type, plus the paid and tip amounts and the data of two card transaction formats,
 * exposed through IWithSmartMenuCardTransactions. By default it is a table order with no delivery
 * date, zero amounts and empty nested objects.
 */
using CALVILIO.POS.Bus.Sales.SmartMenu;
using CALVILIO.POS.Common.Ordering;
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class SalesOrderParamsFromSmartMenuDTO : IWithSmartMenuCardTransactions
    {
        public SalesOrderParamsFromSmartMenuDTO()
        {
            PaidAmount = 0;
            TipAmount = 0;
            UPayTransactionData = new UPaySmartMenuTransactionDataDTO();
            AdyenTransactionData = new AdyenSmartMenuTransactionDataDTO();
            Notes = String.Empty;
            DeliveryDate = null;
            DeliveryAddress = new AddressDTO();
            Type = SalesOrderType.Table;
        }

        public string Notes { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
        public SalesOrderType Type { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal TipAmount { get; set; }
        public UPaySmartMenuTransactionDataDTO UPayTransactionData { get; set; }
        public AdyenSmartMenuTransactionDataDTO AdyenTransactionData { get; set; }
    }
}
