/*
 * Translates characters into printer bytes for an encoding and a printer code page.
 */
using System.Text;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public interface ICharTranslator
    {
        Encoding Encoding { get; }
        byte PrinterCodePage { get; }

        byte[] Translate(char source);
    }
}
