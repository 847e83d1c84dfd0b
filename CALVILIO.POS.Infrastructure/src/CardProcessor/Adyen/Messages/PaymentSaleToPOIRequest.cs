/*
 * Body of a sale or refund: the POIMessage header, then PaymentRequestData with sale data, the
 * requested amount and currency, and a payment type. The constructor creates a PaymentData, but
 * Sale sets it to null and Refund replaces it with PaymentType "Refund".
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class PaymentSaleToPOIRequest : POIMessage
{
    public PaymentRequestData PaymentRequest;

    public PaymentSaleToPOIRequest()
    {
        PaymentRequest = new PaymentRequestData();
    }
}

public class AmountsReq
{
    public string Currency;
    /// <summary>
    /// The amount as passed to Sale; Refund makes it positive first.
    /// </summary>
    public decimal RequestedAmount;

    public AmountsReq()
    {
        Currency = "";
        RequestedAmount = 0;
    }
}

public class PaymentTransaction
{
    public AmountsReq AmountsReq;

    public PaymentTransaction()
    {
        AmountsReq = new AmountsReq();
    }
}

public class PaymentRequestData
{
    public SaleData SaleData;
    public PaymentTransaction PaymentTransaction;
    public PaymentData PaymentData;

    public PaymentRequestData()
    {
        SaleData = new SaleData();
        PaymentData = new PaymentData();
        PaymentTransaction = new PaymentTransaction();
    }
}

public class PaymentData
{
    public string PaymentType;

    public PaymentData()
    {
        PaymentType = "";
    }
}
