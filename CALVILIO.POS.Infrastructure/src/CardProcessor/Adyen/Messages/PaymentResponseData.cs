/*
 * Gathers one payment response from the terminal: POI data, response data, sale data, the payment
 * result and any receipts to print.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages
{
    public class PaymentResponseData
    {
        public POIData POIData;
        public ResponseData Response;
        public SaleData SaleData;

        public PaymentResult PaymentResult;

        public PaymentReceiptItem[] PaymentReceipt;

        public PaymentResponseData()
        {
            POIData = new POIData();
            Response = new ResponseData();
            SaleData = new SaleData();
            PaymentResult = new PaymentResult();
            // Receipts default to an empty array, so a response without receipts loops zero times
            // instead of throwing on null.
            PaymentReceipt = new PaymentReceiptItem[0];
        }
    }
}
