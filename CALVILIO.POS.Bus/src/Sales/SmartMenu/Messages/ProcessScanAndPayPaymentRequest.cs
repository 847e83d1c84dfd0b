/*
 * Scan and pay payment request: an IsTableOrder flag, an order, a ticket global id, the paid
 * amount and tip, and UPay and Adyen transaction data. It implements
 * IWithSmartMenuCardTransactions, so code written against that interface can take it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class ProcessScanAndPayPaymentRequest : AbstractMessage, IWithSmartMenuCardTransactions
{
    public ProcessScanAndPayPaymentRequest()
    {
        IsTableOrder = false;
        Order = new SmartMenuOrderDTO();
        TicketGlobalId = Guid.Empty;
        PaidAmount = decimal.Zero;
        TipAmount = decimal.Zero;
        // Both transaction objects are built here, so neither is null on a new request, whichever
        // platform is used.
        UPayTransactionData = new UPaySmartMenuTransactionDataDTO();
        AdyenTransactionData = new AdyenSmartMenuTransactionDataDTO();
    }

    public bool IsTableOrder { get; set; }
    public SmartMenuOrderDTO Order { get; set; }
    public Guid TicketGlobalId { get; set; }
    public decimal PaidAmount { get; set; }
    public decimal TipAmount { get; set; }
    public UPaySmartMenuTransactionDataDTO UPayTransactionData { get; set; }
    public AdyenSmartMenuTransactionDataDTO AdyenTransactionData { get; set; }
}
