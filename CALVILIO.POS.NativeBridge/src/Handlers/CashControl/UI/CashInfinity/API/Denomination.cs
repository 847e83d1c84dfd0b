/*
 * Pairs a euro face value with a piece count and turns it into a DenominationType whose currency
 * is EUR, Status is "0", fv is the value after Currency.ToCents, and Piece is the count as text.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API
{
    public class Denomination
    {
        private readonly decimal value;
        private readonly int pieces;

        public Denomination(decimal value, int pieces)
        {
            this.value = value;
            this.pieces = pieces;
        }

        public decimal Value { get { return value; } }
        public int Pieces { get { return pieces; } }

        /// <summary>
        /// devid is "2" for values up to and including 2 and "1" above, e.g. 2 gives "2" and 5
        /// gives "1".
        /// </summary>
        public DenominationType ToDenominationType()
        {
            return new DenominationType
            {
                devid = value <= 2 ? "2" : "1",
                cc = "EUR",
                Status = "0",
                fv = Currency.ToCents(value).ToString(),
                Piece = pieces.ToString()
            };
        }
    }
}
