/*
 * Builds typed request messages for a payment terminal that is addressed by device serial. Sale
 * and Refund take the same inputs: a transaction id, an amount, a currency and metadata. Print
 * requests carry either text lines or a Base64 image, and acquisition requests have their own
 * abort message keyed by a reference id.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages
{
    public interface IAdyenMessageFactory
    {
        PrintRequest PrintText(string deviceSerial, string[] lines);

        PrintRequest PrintImage(string deviceSerial, string base64Image);

        PaymentRequest Sale(string deviceSerial, Guid transactionId, decimal amount, string currency, TransactionMetadata metadata);

        PaymentRequest Refund(string deviceSerial, Guid transactionId, decimal amount, string currency, TransactionMetadata metadata);

        /// <summary>
        /// Status and Abort take the reference of an earlier message rather than an amount, so they
        /// act on a request that was already sent.
        /// </summary>
        StatusRequest Status(string deviceSerial, MessageReference originalReference);

        AbortPaymentRequest Abort(string deviceSerial, MessageReference originalReference);

        AcquisitionRequest Acquisition(string deviceSerial, decimal amount, string paymentType, Guid acquisitionId);

        AbortAcquisitionRequest AbortAcquisition(string deviceSerial, string message, string referenceId);

        ReferencedRefundRequest ReferencedRefund(string deviceSerial, string timeStamp, string pspReference);
    }
}
