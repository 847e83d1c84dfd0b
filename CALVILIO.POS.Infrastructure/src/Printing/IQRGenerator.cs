/*
 * Generates a QR code for a URL, either as an image or as an ESC/POS string.
 */
using System.Drawing;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public interface IQRGenerator
    {
        Image GenerateQR(string urlToEncode);

        string GenerateEscPosQR(string urlToEncode);
    }
}
