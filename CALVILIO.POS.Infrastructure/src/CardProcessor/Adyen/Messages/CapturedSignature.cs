/*
 * Holds a signature captured on the payment terminal as a drawing area size plus a sequence of
 * points, with every coordinate kept as a string rather than a number.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages
{
    public class CapturedSignature
    {
        public AreaSize AreaSize;

        public SignaturePoint[] SignaturePoint;

        public CapturedSignature()
        {
            AreaSize = new AreaSize();
            // This starts as an empty array rather than null, so callers can loop over the points
            // without a null check.
            SignaturePoint = new SignaturePoint[0];
        }
    }

    public class AreaSize
    {
        public string X;

        public string Y;

        public AreaSize()
        {
            X = "";
            Y = "";
        }
    }

    public class SignaturePoint
    {
        public string X;

        public string Y;

        public SignaturePoint()
        {
            X = "";
            Y = "";
        }
    }
}
