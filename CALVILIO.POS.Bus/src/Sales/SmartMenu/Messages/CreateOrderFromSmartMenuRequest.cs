/*
 * Request to create an order from the smart menu. It carries the order, the paid amount, the tip,
 * and transaction data for both UPay and Adyen. Both transaction objects are created in the
 * constructor, so neither is null on a new request, whichever platform handled the payment.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class CreateOrderFromSmartMenuRequest : AbstractMessage
{
    public CreateOrderFromSmartMenuRequest()
    {
        Order = new SmartMenuOrderDTO();
        PaidAmount = decimal.Zero;
        TipAmount = decimal.Zero;
        UPayTransactionData = new UPaySmartMenuTransactionDataDTO();
        AdyenTransactionData = new AdyenSmartMenuTransactionDataDTO();
    }

    public SmartMenuOrderDTO Order { get; set; }
    public decimal PaidAmount { get; set; }
    public decimal TipAmount { get; set; }
    public UPaySmartMenuTransactionDataDTO UPayTransactionData { get; set; }
    public AdyenSmartMenuTransactionDataDTO AdyenTransactionData { get; set; }
}
