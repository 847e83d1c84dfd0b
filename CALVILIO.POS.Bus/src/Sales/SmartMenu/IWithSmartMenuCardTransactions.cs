/*
 * Exposes readable and writable smart menu card transaction data for two providers, each as a
 * nullable property.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.SmartMenu
{
    public interface IWithSmartMenuCardTransactions
    {
        UPaySmartMenuTransactionDataDTO? UPayTransactionData { get; set; }
        AdyenSmartMenuTransactionDataDTO? AdyenTransactionData { get; set; }
    }
}
