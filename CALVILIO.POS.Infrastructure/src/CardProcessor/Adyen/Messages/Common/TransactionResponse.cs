/*
 * Common reply body for payment, acquisition, reversal and repeated status responses. It holds the
 * terminal's transaction ID, the result, the sale data, the payment result and the receipt items.
 * CapturedSignature holds the area size and the points of a signature.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class TransactionResponse
{
        public POIData POIData;
        public ResponseData Response;
        public SaleData SaleData;
        public PaymentResult PaymentResult;
        public PaymentReceiptItem[] PaymentReceipt;

        public TransactionResponse()
    {
        POIData = new POIData();
        Response = new ResponseData();
        SaleData = new SaleData();
        PaymentResult = new PaymentResult();
        PaymentReceipt = [];
    }
}

public class CapturedSignature
{
    public AreaSize AreaSize;
    public SignaturePoint[] SignaturePoint;

    public CapturedSignature()
    {
        AreaSize = new AreaSize();
        SignaturePoint = [];
    }
}
