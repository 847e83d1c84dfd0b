/*
 * Checks that TicketBAIPrintDataFactory builds the printed TicketBAI identifier and QR for an
 * invoice. It draws them from the signed XML stored on the invoice and from the fiscal region of
 * the invoice's workplace, reached through the POS group.
 */
using System.Reflection;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Printing.Impl;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class TicketBAIPrintDataTests
    {
        [Fact]
        public void A_signed_invoice_prints_its_TicketBAI_identifier_and_the_QR_of_the_regions_validation_url()
        {
            // The example of the TicketBAI identifier and QR specification.
            var xml = "<T:TicketBai xmlns:T=\"urn:ticketbai:emision\"><Sujetos><Emisor><NIF>00000006Y</NIF></Emisor></Sujetos>" +
                      "<Factura><CabeceraFactura><SerieFactura>T</SerieFactura><NumFactura>27174</NumFactura><FechaExpedicionFactura>25-10-2019</FechaExpedicionFactura></CabeceraFactura>" +
                      "<DatosFactura><ImporteTotalFactura>4.70</ImporteTotalFactura></DatosFactura></Factura>" +
                      "<ds:Signature xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\"><ds:SignatureValue>btFpwP8dcLGAF0123456789</ds:SignatureValue></ds:Signature></T:TicketBai>";
            // Vizcaya as the fiscal region selects the batuz.eus validation address that the QR
            // URL uses.
            var workplace = new Workplace
            {
                TicketBAISettings = new TicketBAISettings("00000006Y", "Emisor", "cert.p12", "", new byte[0], TicketBAIFiscalRegion.Vizcaya,
                    TicketBAICertType.LegalPerson, "", TicketBAITaxRegime.General, null, false, false)
            };
            // The invoice is created through its nonpublic constructor, and its private pos and
            // ticketBAIData fields are set by reflection. Renaming those fields breaks this test
            // at run time, not at compile time.
            var invoice = (Invoice)Activator.CreateInstance(typeof(Invoice), true);
            typeof(Invoice).GetField("pos", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(invoice, new Pos { Group = new PosGroup("Grupo", workplace) });
            typeof(Invoice).GetField("ticketBAIData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(invoice, new TicketBAIData(2019, xml));
            var qrGenerator = new QRGenerator();
            // The server settings path is a new temporary file that does not exist, so the factory
            // works from default server settings.
            var factory = new TicketBAIPrintDataFactory(new ServerSettingsStore(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")), qrGenerator);

            var data = factory.CreateFor(invoice, null);

            // The identifier is made of the NIF 00000006Y, the issue date 25-10-2019 written as
            // 251019, the first 13 characters of the signature value and a trailing three-digit
            // code.
            Assert.Equal("TBAI-00000006Y-251019-btFpwP8dcLGAF-237", data.IdTicketBAI);
            // The URL carries the identifier, series T, number 27174 and total 4.70 from the XML.
            // The expected QR comes from the same generator, so in effect the URL is what gets
            // compared.
            Assert.Equal(qrGenerator.GenerateEscPosQR("https://batuz.eus/QRTBAI/?id=TBAI-00000006Y-251019-btFpwP8dcLGAF-237&s=T&nf=27174&i=4.70&cr=007"), data.QRAsBase64);
        }
    }
}
