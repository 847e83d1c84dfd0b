using System.Text;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// The translator of a printer with no charmap file: characters are written in code page 858
    /// (Latin-1 with the euro sign), which ESC/POS printers select as code page 19.
    /// </summary>
    public class DefaultCharTranslator : ICharTranslator
    {
        public static readonly Encoding DEFAULT_ENCODING = Encoding.GetEncoding(858);

        public const byte DEFAULT_PRINTER_CODE_PAGE = 19;

        public Encoding Encoding
        {
            get { return DEFAULT_ENCODING; }
        }

        public byte PrinterCodePage
        {
            get { return DEFAULT_PRINTER_CODE_PAGE; }
        }

        public byte[] Translate(char source)
        {
            return DEFAULT_ENCODING.GetBytes(new[] { source });
        }
    }
}
