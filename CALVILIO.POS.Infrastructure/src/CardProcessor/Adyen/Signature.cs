/*
 * Holds a captured signature as a flat list of points and works out its drawable size, ignoring
 * the large coordinates that act as stroke separators.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    using CALVILIO.POS.Common;
    using global::System.Linq;

    public class Signature
    {
        /// <summary>
        /// Both real dimensions must exceed this for the signature to be printed.
        /// </summary>
        private const int MIN_REQUIRED_SIZE = 10;

        /// <summary>
        /// Coordinates below this count toward the real size; GetStrokes treats values above it as
        /// pen-up markers.
        /// </summary>
        public const int MAX_POINT_COORDINATE = 60_000;
        public Signature()
        {
            Width = 0;
            Height = 0;
            Points = new Point[0];
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public Point[] Points { get; set; }

        public int GetRealHeight()
        {
            // Adds the origin so the maximum is never taken over an empty sequence; with no valid
            // points the result is 0 instead of an exception.
            var validPoints = Points.Where(point => point.Y < MAX_POINT_COORDINATE).Concat(new Point { X = 0, Y = 0 }.AsArray());
            return validPoints.Max(point => point.Y);
        }

        public int GetRealWidth()
        {
            var validPoints = Points.Where(point => point.X < MAX_POINT_COORDINATE).Concat(new Point { X = 0, Y = 0 }.AsArray());
            return validPoints.Max(point => point.X);
        }

        public bool IsValid()
        {
            // For example, points reaching X = 200 and Y = 8 are rejected because the real height
            // 8 is not above 10.
            return Points.Any() && GetRealHeight() > MIN_REQUIRED_SIZE && GetRealWidth() > MIN_REQUIRED_SIZE;
        }
    }
}
