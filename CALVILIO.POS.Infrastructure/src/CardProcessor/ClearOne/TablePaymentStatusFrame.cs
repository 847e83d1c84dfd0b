/*
 * Builds the reply frame for a table payment lookup. Success sends "0", an empty description, the
 * user and reference limited to 20 characters each, and the pending amount in cents. Error sends
 * only "1" and the message limited to 30 characters. The factories fix which of these two shapes
 * the frame has.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class TablePaymentStatusFrame : IFrame
    {
        private readonly bool success;
        private readonly decimal amount;
        private readonly string statusDescription;
        private readonly string user;
        private readonly string paymentReference;

        public static TablePaymentStatusFrame Error(string message)
        {
            return new TablePaymentStatusFrame(false, "", "", decimal.Zero, message);
        }

        public static TablePaymentStatusFrame Success(TablePaymentReferenceDTO reference)
        {
            return new TablePaymentStatusFrame(true, 
                                               reference.UserName,
                                               reference.TicketId.AsTablePaymentReference(),
                                               reference.PendingAmount);
        }

        private TablePaymentStatusFrame(bool success, string user, string paymentReference, decimal amount, string statusDescription="")
        {
            this.success = success;
            this.statusDescription = statusDescription;
            this.user = user;
            this.paymentReference = paymentReference;
            this.amount = amount;
        }

        public byte[] ToByteArray()
        {
            var builder = new FrameBuilder();

            // The status field always comes first, so the receiver can tell which layout follows.
            builder.Add(this.success ? "0" : "1");
            builder.Add(this.statusDescription, 30);

            if (this.success)
            {
                builder.Add(this.user, 20);
                builder.Add(this.paymentReference, 20);
                builder.Add(this.amount);
            }
            
            return builder.Build();
        }
    }
}
