/*
 * Builds the Verifactu block printed on a ticket: an ESC/POS QR code generated from the invoice's
 * Verifactu URL and a localized header line centred to the template's width. Invoices whose
 * Verifactu data equals the null object get the null print data, and no QR code is generated.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Text;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// Builds a instance of VerifactuPrintData based on the invoice/credit and the print job template.
    /// </summary>
    public class VerifactuPrintDataFactory : IVerifactuPrintDataFactory
    {
        private readonly IQRGenerator qrGenerator;

        public VerifactuPrintDataFactory(IQRGenerator qrGenerator)
        {
            this.qrGenerator = qrGenerator;
        }

        public VerifactuPrintData CreateFor(Invoice invoice, PrintTemplate template)
        {
            // Returning `VerifactuPrintData.Null` here means the QR generator and localization are
            // skipped entirely for such invoices.
            if (Equals(invoice.VerifactuData, VerifactuData.Null))
            {
                return VerifactuPrintData.Null;
            }

            string qrImageContent = GetQrImageContent(invoice);
            string header = GetVerifactuHeader(template);
            return new VerifactuPrintData(qrImageContent, header);
        }

        private string GetVerifactuHeader(PrintTemplate template)
        {
            string verifactuHeader = Localize.Text(Res.Doc.ESCPOS_VERIFACTU);

            // RDL templates use the header's own length, so centring adds no padding. Any other
            // template is cast to `EscPosTemplate` and uses its configured column count; for
            // example, a 9-character header on 42 columns is centred within 42 characters.
            int numberOfColumns =
                (template.Is<RdlTemplate>()) ? verifactuHeader.Length
                : template.As<EscPosTemplate>().Configuration.NumberOfColumns;

            var sb = new StringBuilder();
            // `AppendLine` adds the platform newline after the centred header.
            sb.AppendLine(verifactuHeader.AlignMiddle(numberOfColumns));
            return sb.ToString();
        }

        private string GetQrImageContent(Invoice invoice)
        {
            return this.qrGenerator.GenerateEscPosQR(invoice.VerifactuData.QrUrl);
        }
    }
}
