/*
 * A card pinpad that is connected and disconnected around processing sale and refund requests.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor
{
    public interface IPinpad
    {
        void Connect();

        void Disconnect();

        void ProcessSale(TransactionRequest request);

        void ProcessRefund(TransactionRequest request);
    }
}
