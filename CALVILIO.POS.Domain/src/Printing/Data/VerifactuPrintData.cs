/*
 * Holds the base64 QR image and header text printed for Verifactu, both required non-null, plus a
 * shared Null instance whose two values are empty strings.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class VerifactuPrintData
    {
        public VerifactuPrintData(string qrAsBase64, string verifactuHeader)
        {
            Check.Require(qrAsBase64 != null, "El QR en base64 no puede ser nulo.");
            Check.Require(verifactuHeader != null, "La cabecera de Verifactu no puede ser nula");

            QRAsBase64 = qrAsBase64;
            VerifactuHeader  = verifactuHeader;
        }

        public string QRAsBase64{ get; private set;}
        public string VerifactuHeader { get; private set; }

        public static VerifactuPrintData Null = new NullVerifactuPrintData();

        /// <summary>
        /// Private, so in the code shown it is created only once, for Null.
        /// </summary>
        private class NullVerifactuPrintData : VerifactuPrintData
        {
            public NullVerifactuPrintData() : base("", "")
            {
            }
        }
    }

}
