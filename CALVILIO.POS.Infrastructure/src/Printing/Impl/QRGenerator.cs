/*
 * Turns a URL into a QR code image, and for receipt printing into a Base64 string of that image
 * saved as PNG; GenerateEscPosQR builds on GenerateQR.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using CALVILIO.POS.Infrastructure.Extensions;
using QRCoder;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class QRGenerator : IQRGenerator
    {
        public string GenerateEscPosQR(string urlToEncode)
        {
            using (var ms = new MemoryStream())
            {
                // Scaled to a fixed 256x256 whatever the QR module count, so the printed size
                // stays the same for short and long URLs.
                var image = GenerateQR(urlToEncode).GetResized(256, 256);
                image.Save(ms, ImageFormat.Png);
                ms.Flush();
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public global::System.Drawing.Image GenerateQR(string urlToEncode)
        {
            using (var qrGenerator = new QRCodeGenerator())
            {
                var codeData = qrGenerator.CreateQrCode(urlToEncode, QRCodeGenerator.ECCLevel.M);
                var code = new QRCode(codeData);
                // Each QR module is drawn 20 pixels wide before the resize above.
                return code.GetGraphic(20);
            }
        }

    }
}
