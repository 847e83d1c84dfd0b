/*
 * Holds the local port and the three numeric identifiers sent at the start of every sale and
 * refund frame. The defaults are 8890 for the port and -1 for each identifier, and
 * LoadPinpadSettings replaces all four.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class ClearOnePinpadSettings
    {
        public int Port { get; set; }

        public int Customer { get; set; }

        public int Shop { get; set; }

        public int Pos { get; set; }

        public ClearOnePinpadSettings()
        {
            Port = 8890;
            Customer = -1;
            Shop = -1;
            Pos = -1;
        }
    }
}
