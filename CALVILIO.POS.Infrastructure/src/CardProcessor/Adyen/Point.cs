/*
 * One sampled signature coordinate; values above Signature.MAX_POINT_COORDINATE mark a stroke
 * break.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    public class Point
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
