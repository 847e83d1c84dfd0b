using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// Builds the TicketBAI identifier of a signed invoice (TBAI-NIF-ddMMyy-signature-CRC) and the
    /// QR code of the region's validation URL, both from the stored TicketBAI file.
    /// </summary>
    public class TicketBAIPrintDataFactory : ITicketBAIPrintDataFactory
    {
        private readonly ServerSettings settings;
        private readonly IQRGenerator qrGenerator;

        public TicketBAIPrintDataFactory(IObjectPersister<ServerSettings> settingsStore, IQRGenerator qrGenerator)
        {
            this.settings = settingsStore.Load();
            this.qrGenerator = qrGenerator;
        }

        public TicketBAIPrintData CreateFor(Invoice invoice, PrintTemplate template)
        {
            // Invoices with no TicketBAI data get the Null print data, so nothing is printed.
            if (!invoice.HasTicketBAIData)
            {
                return TicketBAIPrintData.Null;
            }

            var xml = XDocument.Parse(invoice.TicketBAIData.XmlDetails);
            var date = DateTime.ParseExact(Value(xml, "FechaExpedicionFactura"), "dd-MM-yyyy", CultureInfo.InvariantCulture);
            var id = "TBAI-{0}-{1:ddMMyy}-{2}-".F(Value(xml, "NIF"), date, invoice.TicketBAIData.GetSignatureValue().Substring(0, 13));
            id += Crc(id);

            var url = "{0}?id={1}&s={2}&nf={3}&i={4}".F(
                invoice.TBAISettings.FiscalRegion.GetTicketBAIQrUrl(settings.TicketBAIEnvironment), id,
                Uri.EscapeDataString(Value(xml, "SerieFactura")), Uri.EscapeDataString(Value(xml, "NumFactura")),
                Value(xml, "ImporteTotalFactura"));
            url += "&cr=" + Crc(url);

            return new TicketBAIPrintData(id, qrGenerator.GenerateEscPosQR(url));
        }

        private static string Value(XDocument xml, string name)
        {
            // The first element of that name: the issuer's NIF comes before any recipient's.
            return xml.Descendants().First(x => x.Name.LocalName == name).Value;
        }

        /// <summary>
        /// The CRC-8 (polynomial 0x07, initial 0) of the text's UTF-8 bytes, as three digits.
        /// </summary>
        private static string Crc(string text)
        {
            byte crc = 0;
            foreach (var b in Encoding.UTF8.GetBytes(text))
            {
                crc ^= b;
                for (var i = 0; i < 8; i++)
                {
                    crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ 0x07) : (byte)(crc << 1);
                }
            }
            return crc.ToString("000");
        }
    }
}
