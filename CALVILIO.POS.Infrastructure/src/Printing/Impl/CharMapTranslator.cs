using System.Collections.Generic;
using System.Text;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// The translator that a printer's charmap file describes: a character found in the map is
    /// written as its mapped bytes, any other in the file's encoding.
    /// </summary>
    public class CharMapTranslator : ICharTranslator
    {
        private readonly byte printerCodePage;
        private readonly Encoding encoding;
        private readonly IDictionary<char, byte[]> charMap;

        public CharMapTranslator(byte printerCodePage, Encoding encoding, IDictionary<char, byte[]> charMap)
        {
            this.printerCodePage = printerCodePage;
            this.encoding = encoding;
            this.charMap = charMap;
        }

        public Encoding Encoding
        {
            get { return encoding; }
        }

        public byte PrinterCodePage
        {
            get { return printerCodePage; }
        }

        public byte[] Translate(char source)
        {
            byte[] bytes;
            return charMap.TryGetValue(source, out bytes) ? bytes : encoding.GetBytes(new[] { source });
        }
    }
}
