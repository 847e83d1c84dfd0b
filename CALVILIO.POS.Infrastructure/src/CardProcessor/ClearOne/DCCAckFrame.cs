/*
 * Builds the frame sent after a DCC reply so the pinpad sends its final result. It contains the
 * single field ACK_DCC between STX and ETX.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class DCCAckFrame : IFrame
    {
        public byte[] ToByteArray()
        {
            return new FrameBuilder()
                .Add("ACK_DCC")
                .Build();
        }
    }
}
