/*
 * Builds the sale request frame with the same leading layout as RefundFrame but operation type 46
 * and two trailing empty fields. For example, identifiers 1, 2, 3, user "u", ticket "t" and 12.50
 * give STX "1;2;3;u;t;46;1250;;" ETX.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class TransactionFrame : IFrame
    {
        const int OPERATION_TYPE = 46;

        public int ClearOneCustomerId { get; set; }

        public int ClearOneShopId { get; set; }

        public int ClearOnePosId { get; set; }

        public string User { get; set; }

        public string Ticket { get; set; }

        public decimal NetAmount { get; set; }

        public byte[] ToByteArray()
        {
            return new FrameBuilder()
                    .Add(ClearOneCustomerId)
                    .Add(ClearOneShopId)
                    .Add(ClearOnePosId)
                    .Add(User, 20)
                    .Add(Ticket,20)
                    .Add(OPERATION_TYPE)
                    .Add(NetAmount)
                    .Add("")
                    .Add("")
                    .Build();
        }
    }
}
