/*
 * Holds the body types for a card-acquisition request. After the POIMessage header come the sale
 * data, which is SaleData plus TokenRequestedType, and the transaction's total and payment type.
 * AdyenMessageFactory.Acquisition fills all of it.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class CardAcquisitionSaleToPOIRequest : POIMessage
{
    public CardAcquisitionRequest CardAcquisitionRequest;

    public CardAcquisitionSaleToPOIRequest()
    {
        CardAcquisitionRequest = new CardAcquisitionRequest();
    }
}

public class CardAcquisitionRequest
{
    public CardAcquistionSaleData SaleData;
    public CardAcquisitionTransaction CardAcquisitionTransaction;

    public CardAcquisitionRequest()
    {
        SaleData = new CardAcquistionSaleData();
        CardAcquisitionTransaction = new CardAcquisitionTransaction();
    }
}

public class CardAcquistionSaleData : SaleData
{
    public string TokenRequestedType;

    public CardAcquistionSaleData()
    {
        // Repeats defaults that the SaleData base constructor has already set before this body
        // runs.
        SaleToAcquirerData = "";
        SaleTransactionID = new TransactionId();
        TokenRequestedType = "";
    }
}

public class CardAcquisitionTransaction
{
    public decimal TotalAmount;
    public string PaymentType;

    public CardAcquisitionTransaction()
    {
        TotalAmount = 0;
        // PaymentType starts null, unlike the other strings in these types, until a caller sets
        // it.
        PaymentType = null!;
    }
}
