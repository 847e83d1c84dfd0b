/*
 * Builds the refund request frame. It sends the three configured identifiers, the user and ticket
 * limited to 20 characters, operation type 2, and the amount in cents, followed by seven empty
 * fields. Field order is positional, so inserting or moving an Add changes what the receiver
 * reads.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class RefundFrame : IFrame
    {
        const int OPERATION_TYPE = 2;

        public int ClearOneCustomerId { get; set; }

        public int ClearOneShopId { get; set; }

        public int ClearOnePosId { get; set; }

        public string User { get; set; }

        public string Ticket { get; set; }

        public decimal NetAmount { get; set; }

        public byte[] ToByteArray()
        {
            return new FrameBuilder().Add(ClearOneCustomerId)
                                    .Add(ClearOneShopId)
                                    .Add(ClearOnePosId)
                                    .Add(User, 20)
                                    .Add(Ticket, 20)
                                    .Add(OPERATION_TYPE)
                                    .Add(NetAmount)
                                    .Add("")
                                    .Add("")
                                    .Add("")
                                    .Add("", 19)
                                    .Add("", 4)
                                    .Add("")
                                    .Add("", 6)
                                    .Build();
        }
    }
}
