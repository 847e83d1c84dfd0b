/*
 * Builds a negative acknowledgement frame. It has two fields: NACK and an error text cut to its
 * first 30 characters, which is empty by default.
 */
using System;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class NackFrame : IFrame
    {
        private readonly string errorMessage;

        public NackFrame(string errorMessage="")
        {
            this.errorMessage = errorMessage;
        }

        public byte[] ToByteArray()
        {
            return new FrameBuilder()
                .Add("NACK")
                .Add(errorMessage.Substring(0, Math.Min(errorMessage.Length,30)))
                .Build();
        }
    }
}
