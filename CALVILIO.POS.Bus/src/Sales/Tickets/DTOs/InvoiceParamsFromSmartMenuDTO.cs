/*
 * Parameters for invoicing a SmartMenu payment: the paid and tip amounts plus the data of two card
 * transaction formats, exposed through IWithSmartMenuCardTransactions. Both transaction objects
 * are created empty, so neither is null by default.
 */
using CALVILIO.POS.Bus.Sales.SmartMenu;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class InvoiceParamsFromSmartMenuDTO : IWithSmartMenuCardTransactions
    {
        public InvoiceParamsFromSmartMenuDTO()
        {
            PaidAmount = 0;
            TipAmount = 0;
            UPayTransactionData = new UPaySmartMenuTransactionDataDTO();
            AdyenTransactionData = new AdyenSmartMenuTransactionDataDTO();
        }

        public decimal PaidAmount { get; set; }
        public decimal TipAmount { get; set; }
        public UPaySmartMenuTransactionDataDTO UPayTransactionData { get; set; }
        public AdyenSmartMenuTransactionDataDTO AdyenTransactionData { get; set; }
    }
}
