/*
 * Holds the four string settings of RedsysPinPadSettings, and the constructor starts each as an
 * empty string so a new instance holds no nulls.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys
{
    internal class RedsysPinPadSettings
    {
        public string BusinessCode { get; set; }
        public string TerminalCode { get; set; }
        public string SignatureKey { get; set; }
        public string Environment { get; set; }

        public RedsysPinPadSettings()
        {
            BusinessCode = "";
            TerminalCode = "";
            SignatureKey = "";
            Environment = "";
        }
    }
}
