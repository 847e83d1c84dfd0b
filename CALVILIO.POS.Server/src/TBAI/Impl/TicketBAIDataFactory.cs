/*
 * Create returns TicketBAIData.Null unless both the server module and the invoice's workplace
 * enable TicketBAI; otherwise it builds the parameters from the invoice's TBAI settings, assembles
 * the record and signs it. Assembly runs in a fixed order. BuildVatDetails splits each VAT slot
 * into a surcharge part and a non-surcharge part. BuildInvoiceLines spreads those parts over the
 * lines, so the lines reconcile with the breakdown. CreateTicketBai writes both into the XML. Sign
 * then loads the XML into an XmlDocument and appends an enveloped XAdES signature. All helpers are
 * static, and the only state is the settings read at construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.TBAI.Impl
{
    /// <summary>
    /// Builds the signed TicketBAI record of an invoice: issuer and recipient, invoice header,
    /// detail lines, VAT breakdown and software fingerprint, signed with the workplace certificate
    /// (XAdES-EPES under the region's signature policy).
    /// </summary>
    public class TicketBAIDataFactory : ITicketBAIDataFactory
    {
        /// <summary>
        /// Only the root element is put in this namespace. The children are created with
        /// unqualified names, so they carry no namespace under the T prefix.
        /// </summary>
        private const string TBAI_NS = "urn:ticketbai:emision";
        private const string TBAI_VERSION = "1.2";
        private const string XADES_NS = "http://uri.etsi.org/01903/v1.3.2#";
        private const string SHA256_URL = "http://www.w3.org/2001/04/xmlenc#sha256";
        private const string RSA_SHA256_URL = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";

        private readonly ServerSettings serverSettings;
        private readonly ICreateTicketBAIDataParamsFactory paramsFactory;

        public TicketBAIDataFactory(IObjectPersister<ServerSettings> settingsStore, ICreateTicketBAIDataParamsFactory paramsFactory)
        {
            // The settings are read once here; this instance does not see later changes to
            // EnableTicketBAIModule.
            this.serverSettings = settingsStore.Load();
            this.paramsFactory = paramsFactory;
        }

        /// <summary>
        /// Amounts of one invoice line once the invoice-wide discounts, surcharges and service
        /// charge are spread over it. ProductId holds the sale format id.
        /// </summary>
        public class LineDetails
        {
            public int ProductId;
            public string Description;
            public decimal Quantity;
            /// <summary>Unit price without taxes.</summary>
            public decimal UnitPrice;
            /// <summary>Base amount, without taxes.</summary>
            public decimal GrossAmount;
            /// <summary>Total amount, taxes included.</summary>
            public decimal NetAmount;
        }

        public TicketBAIData Create(Invoice invoice)
        {
            var workplace = invoice.Pos.Workplace;
            if (!serverSettings.EnableTicketBAIModule || !workplace.EnableTicketBAI)
            {
                return TicketBAIData.Null;
            }

            var tbaiDataParams = paramsFactory.Create(invoice.TBAISettings);
            var ticketBai = CreateTicketBai(invoice, tbaiDataParams);
            // The certificate comes from the bytes and password stored in the invoice's TBAI
            // settings. A wrong password or unreadable content makes this constructor throw, after
            // the XML has already been built.
            var certificate = new X509Certificate2(invoice.TBAISettings.CertFileContent, invoice.TBAISettings.CertPassword, X509KeyStorageFlags.Exportable);

            // The year returned with the signed XML is the year of the invoice's creation date.
            return new TicketBAIData(invoice.CreationDate.Year, Sign(ticketBai, certificate, tbaiDataParams));
        }

        /// <summary>
        /// VAT totals of the invoice per vat id, for the lines whose sale format carries the
        /// equivalence surcharge (withSurcharge) or for the rest. A vat id shared by both kinds of
        /// line is split in proportion to the lines' amounts; a vat id without lines (service
        /// charge only) goes to the lines without surcharge.
        /// </summary>
        public static IDictionary<int, TaxAmount> BuildVatDetails(Invoice invoice, TicketBAIDataParams tbaiDataParams, bool withSurcharge)
        {
            var lines = invoice.GetItemsLines().ToArray();
            var taxes = invoice.Amount.AllTaxes.ToArray();
            var details = new Dictionary<int, TaxAmount>();

            // Vat ids are the 1-based positions in AllTaxes: slot vatId reads taxes[vatId - 1],
            // and lines are matched by comparing Product.VatId with the same number.
            for (var vatId = 1; vatId <= taxes.Length; vatId++)
            {
                var tax = taxes[vatId - 1];
                // An empty slot, or one with no base and no total, produces no entry in either
                // dictionary.
                if (tax == null || (tax.Gross == decimal.Zero && tax.Net == decimal.Zero))
                {
                    continue;
                }

                var vatLines = lines.Where(l => l.Product.VatId == vatId).ToArray();
                var vatLinesAmount = vatLines.Sum(l => l.TotalAmount);
                var surchargeLinesAmount = vatLines.Where(l => tbaiDataParams.SaleFormatHasSurcharge(l.Product.SaleFormatId)).Sum(l => l.TotalAmount);
                // Example: lines of one vat id totalling 60 with surcharge and 40 without give a
                // share of 0.6. When the lines sum to zero, the share is 1 only if there are lines
                // and all of them carry surcharge; otherwise it is 0.
                var surchargeShare = vatLinesAmount != decimal.Zero
                    ? surchargeLinesAmount / vatLinesAmount
                    : vatLines.Any() && vatLines.All(l => tbaiDataParams.SaleFormatHasSurcharge(l.Product.SaleFormatId)) ? decimal.One : decimal.Zero;

                var surchargePart = Scale(tax, surchargeShare);
                // The non-surcharge part is the tax minus the rounded surcharge part, so the two
                // calls add up exactly to the tax: a base of 100.00 with share 0.6 gives 60.00 and
                // 40.00. Any rounding left over always lands on the non-surcharge side.
                var detail = withSurcharge
                    ? surchargePart
                    : new TaxAmount(tax.VatRate, tax.SurchargeRate, tax.Gross - surchargePart.Gross, tax.Surcharge - surchargePart.Surcharge, tax.Net - surchargePart.Net);

                // A part that comes out zero is left out, so a vat id whose lines all carry
                // surcharge appears only in the surcharge dictionary.
                if (detail.Gross != decimal.Zero || detail.Net != decimal.Zero)
                {
                    details.Add(vatId, detail);
                }
            }

            return details;
        }

        /// <summary>
        /// One entry per invoice line, in line order. Each line takes from the VAT detail of its
        /// vat id (with or without surcharge) the share of its own amount, the last line of each
        /// group taking the rounding remainder so the lines add up to the details.
        /// </summary>
        public static LineDetails[] BuildInvoiceLines(Invoice invoice, IDictionary<int, TaxAmount> vatWithSurchargeDetails, IDictionary<int, TaxAmount> vatWithoutSurchargeDetails, TicketBAIDataParams tbaiDataParams)
        {
            var lines = invoice.GetItemsLines().ToArray();
            var result = new LineDetails[lines.Length];
            // The price type is taken from the first item, so the invoice must have at least one
            // item (First throws otherwise), and all its items are treated as that type.
            var vatIncluded = invoice.Items.First().TicketType == TicketType.VatIncluded;

            // Groups line indexes by vat id and surcharge flag, the same split BuildVatDetails
            // uses, so each group draws on exactly one detail. Grouping indexes rather than lines
            // keeps the result in the original line order.
            var groups = Enumerable.Range(0, lines.Length)
                .GroupBy(i => new { lines[i].Product.VatId, HasSurcharge = tbaiDataParams.SaleFormatHasSurcharge(lines[i].Product.SaleFormatId) });

            foreach (var group in groups)
            {
                var details = group.Key.HasSurcharge ? vatWithSurchargeDetails : vatWithoutSurchargeDetails;
                if (!details.TryGetValue(group.Key.VatId, out var detail))
                {
                    // A group with no matching detail gets a zero detail, so its lines still
                    // appear but with zero amounts.
                    detail = new TaxAmount(lines[group.First()].Product.VatRate, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);
                }

                var indexes = group.ToArray();
                var groupAmount = indexes.Sum(i => lines[i].TotalAmount);
                var grossLeft = detail.Gross;
                var netLeft = detail.Net;

                for (var n = 0; n < indexes.Length; n++)
                {
                    var line = lines[indexes[n]];
                    decimal gross, net;
                    // The last line of the group takes whatever is left. Example: a base of 10.00
                    // over three equal lines gives 3.33 and 3.33 by share, and 3.34 for the last
                    // line.
                    if (n == indexes.Length - 1)
                    {
                        gross = grossLeft;
                        net = netLeft;
                    }
                    else
                    {
                        // If the group's amounts sum to zero, every share is zero and the whole
                        // detail goes to the last line.
                        var share = groupAmount != decimal.Zero ? line.TotalAmount / groupAmount : decimal.Zero;
                        gross = CALVILIO.POS.Common.Ordering.Math.Round(detail.Gross * share, 2);
                        net = CALVILIO.POS.Common.Ordering.Math.Round(detail.Net * share, 2);
                        grossLeft -= gross;
                        netLeft -= net;
                    }

                    // When prices include VAT, the unit price is divided by one plus the rate, so
                    // 12.10 at 0.21 gives 10.00. The amounts themselves come from the distributed
                    // detail, not from the unit price.
                    result[indexes[n]] = new LineDetails
                    {
                        ProductId = line.Product.SaleFormatId,
                        Description = line.Product.ProductName,
                        Quantity = line.Quantity,
                        UnitPrice = vatIncluded ? line.UnitPrice / (decimal.One + line.Product.VatRate) : line.UnitPrice,
                        GrossAmount = gross,
                        NetAmount = net
                    };
                }
            }

            return result;
        }

        private static TaxAmount Scale(TaxAmount tax, decimal share)
        {
            // Each component is rounded to two decimals on its own, so the scaled base and total
            // need not keep the tax's exact ratio.
            return new TaxAmount(tax.VatRate, tax.SurchargeRate,
                CALVILIO.POS.Common.Ordering.Math.Round(tax.Gross * share, 2),
                CALVILIO.POS.Common.Ordering.Math.Round(tax.Surcharge * share, 2),
                CALVILIO.POS.Common.Ordering.Math.Round(tax.Net * share, 2));
        }

        private static XElement CreateTicketBai(Invoice invoice, TicketBAIDataParams tbaiDataParams)
        {
            var settings = invoice.TBAISettings;
            // The VAT details must exist before the lines, because BuildInvoiceLines distributes
            // them.
            var vatWithSurcharge = BuildVatDetails(invoice, tbaiDataParams, true);
            var vatWithoutSurcharge = BuildVatDetails(invoice, tbaiDataParams, false);
            var lines = BuildInvoiceLines(invoice, vatWithSurcharge, vatWithoutSurcharge, tbaiDataParams);

            var sujetos = new XElement("Sujetos",
                new XElement("Emisor",
                    new XElement("NIF", settings.Cif),
                    new XElement("ApellidosNombreRazonSocial", settings.FiscalName)));
            // Recipients are written only for standard invoices that have a customer; simplified
            // invoices and invoices without a customer name only the issuer.
            if (invoice.Type.IsStandard() && invoice.Customer != null)
            {
                sujetos.Add(new XElement("Destinatarios", CreateDestinatario(invoice.Customer)));
            }
            sujetos.Add(new XElement("EmitidaPorTercerosODestinatario", "N"));

            // In this code Gross is the base amount and Net the total with taxes, so
            // ImporteTotalFactura is the invoice's tax-included total. Descriptions are cut to 250
            // characters, and at most the first 1000 lines are written as details, while the keys
            // and the breakdown use every line. The breakdown lists the surcharge entries before
            // the others.
            return new XElement(XName.Get("TicketBai", TBAI_NS),
                new XAttribute(XNamespace.Xmlns + "T", TBAI_NS),
                new XElement("Cabecera", new XElement("IDVersionTBAI", TBAI_VERSION)),
                sujetos,
                new XElement("Factura",
                    CreateCabeceraFactura(invoice),
                    new XElement("DatosFactura",
                        new XElement("DescripcionFactura", Truncate(invoice.Type.GetDescription(), 250)),
                        new XElement("DetallesFactura", lines.Take(1000).Select(l => CreateDetalle(l, tbaiDataParams))),
                        new XElement("ImporteTotalFactura", Amount(invoice.Amount.Net)),
                        new XElement("Claves", GetClaves(settings.TaxRegime, lines, tbaiDataParams)
                            .Select(c => new XElement("IDClave", new XElement("ClaveRegimenIvaOpTrascendencia", c))))),
                    new XElement("TipoDesglose",
                        new XElement("DesgloseFactura",
                            CreateSujeta(vatWithSurcharge.Values, vatWithoutSurcharge.Values, settings.TaxRegime)))),
                new XElement("HuellaTBAI",
                    new XElement("Software",
                        new XElement("LicenciaTBAI", tbaiDataParams.License),
                        new XElement("EntidadDesarrolladora", new XElement("NIF", tbaiDataParams.ManufacturerCif)),
                        new XElement("Nombre", tbaiDataParams.ApplicationName),
                        new XElement("Version", tbaiDataParams.ApplicationVersion)),
                    new XElement("NumSerieDispositivo", tbaiDataParams.DeviceId)));
        }

        private static XElement CreateDestinatario(BuyerCustomer customer)
        {
            // A missing country code counts as Spanish and gets a plain NIF. Any other country,
            // compared case-insensitively, gets an IDOtro block with the upper-cased code and the
            // customer's Cif as ID.
            var isSpanish = string.IsNullOrEmpty(customer.CountryCode) || customer.CountryCode.ToUpperInvariant() == "ES";
            var destinatario = new XElement("IDDestinatario",
                isSpanish
                    ? new XElement("NIF", customer.Cif)
                    : new XElement("IDOtro",
                        new XElement("CodigoPais", customer.CountryCode.ToUpperInvariant()),
                        new XElement("IDType", "06"),
                        new XElement("ID", customer.Cif)),
                new XElement("ApellidosNombreRazonSocial", customer.FiscalName));
            // Postal code and street are written only when present, and the street is cut to 250
            // characters.
            if (customer.Address != null && !string.IsNullOrEmpty(customer.Address.ZipCode))
            {
                destinatario.Add(new XElement("CodigoPostal", customer.Address.ZipCode));
            }
            if (customer.Address != null && !string.IsNullOrEmpty(customer.Address.Street))
            {
                destinatario.Add(new XElement("Direccion", Truncate(customer.Address.Street, 250)));
            }
            return destinatario;
        }

        private static XElement CreateCabeceraFactura(Invoice invoice)
        {
            // Dates use the day-month-year pattern with dashes and the time is 24-hour, both
            // formatted with the invariant culture; FacturaSimplificada is S only for basic
            // invoices.
            var cabecera = new XElement("CabeceraFactura",
                new XElement("SerieFactura", invoice.SerialNumber.SerieName),
                new XElement("NumFactura", invoice.SerialNumber.Number.ToString(CultureInfo.InvariantCulture)),
                new XElement("FechaExpedicionFactura", invoice.CreationDate.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)),
                new XElement("HoraExpedicionFactura", invoice.CreationDate.ToString("HH:mm:ss", CultureInfo.InvariantCulture)),
                new XElement("FacturaSimplificada", invoice.Type.IsBasic() ? "S" : "N"));

            var related = invoice.RelatedInvoice;
            // Without a related invoice, the header has no rectification data.
            if (related == null)
            {
                return cabecera;
            }

            if (invoice.Type.IsRefund())
            {
                // Refunds rectify the original by differences: R5 for simplified invoices, R1
                // otherwise.
                cabecera.Add(new XElement("FacturaRectificativa",
                    new XElement("Codigo", invoice.Type.IsBasic() ? "R5" : "R1"),
                    new XElement("Tipo", "I")));
            }
            else if (related.Type == DocumentType.BasicInvoice && invoice.Type == DocumentType.StandardInvoice)
            {
                // A standard invoice issued in place of a simplified one.
                cabecera.Add(new XElement("FacturaEmitidaSustitucionSimplificada", "S"));
            }
            else
            {
                // A related invoice that is neither refunded nor replaced by a standard invoice
                // adds nothing.
                return cabecera;
            }

            // Both cases then identify the related invoice by serie, number and issue date.
            cabecera.Add(new XElement("FacturasRectificadasSustituidas",
                new XElement("IDFacturaRectificadaSustituida",
                    new XElement("SerieFactura", related.SerialNumber.SerieName),
                    new XElement("NumFactura", related.SerialNumber.Number.ToString(CultureInfo.InvariantCulture)),
                    new XElement("FechaExpedicionFactura", related.CreationDate.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)))));
            return cabecera;
        }

        /// <summary>
        /// Unit price and discount are given without taxes, so that quantity × unit price −
        /// discount is the line's base amount; the line total includes taxes.
        /// </summary>
        private static XElement CreateDetalle(LineDetails line, TicketBAIDataParams tbaiDataParams)
        {
            var quantity = CALVILIO.POS.Common.Ordering.Math.Round(line.Quantity, tbaiDataParams.DecimalPlacesInQuantity);
            var unitPrice = CALVILIO.POS.Common.Ordering.Math.Round(line.UnitPrice, 2);
            // Computed from the rounded quantity and price so the written fields reconcile:
            // quantity 3 at 10.00 with a base of 27.00 gives a discount of 3.00. When the spread
            // charges push the base above quantity × price, the discount is negative.
            var discount = CALVILIO.POS.Common.Ordering.Math.Round(quantity * unitPrice - line.GrossAmount, 2);

            return new XElement("IDDetalleFactura",
                new XElement("DescripcionDetalle", Truncate(line.Description, 250)),
                new XElement("Cantidad", quantity.ToString("F" + tbaiDataParams.DecimalPlacesInQuantity, CultureInfo.InvariantCulture)),
                new XElement("ImporteUnitario", Amount(unitPrice)),
                new XElement("Descuento", Amount(discount)),
                new XElement("ImporteTotal", Amount(line.NetAmount)));
        }

        /// <summary>
        /// The regime keys equal the TicketBAI codes (01 general, 51 surcharge, 52 simplified). In
        /// the surcharge regime only the lines whose sale format carries surcharge take 51.
        /// </summary>
        private static IEnumerable<string> GetClaves(TicketBAITaxRegime regime, LineDetails[] lines, TicketBAIDataParams tbaiDataParams)
        {
            if (regime != TicketBAITaxRegime.Surcharge)
            {
                return new[] { regime == TicketBAITaxRegime.Simplified ? "52" : "01" };
            }

            var claves = new List<string>();
            // 01 is added when there are lines without surcharge, and also when there are no lines
            // at all, so the list is never empty.
            if (lines.Any(l => !tbaiDataParams.SaleFormatHasSurcharge(l.ProductId)) || !lines.Any()) claves.Add("01");
            if (lines.Any(l => tbaiDataParams.SaleFormatHasSurcharge(l.ProductId))) claves.Add("51");
            return claves;
        }

        private static XElement CreateSujeta(IEnumerable<TaxAmount> withSurcharge, IEnumerable<TaxAmount> withoutSurcharge, TicketBAITaxRegime regime)
        {
            var simplified = regime == TicketBAITaxRegime.Simplified;
            // Every surcharge entry is flagged S; the other entries are flagged S only in the
            // simplified regime.
            var details = withSurcharge.Select(t => (tax: t, surchargeOrSimplified: true))
                .Concat(withoutSurcharge.Select(t => (tax: t, surchargeOrSimplified: simplified)))
                .ToArray();

            var sujeta = new XElement("Sujeta");

            // All zero-rate entries from both dictionaries are summed into one exempt block, so a
            // single exempt base is written however many zero-rate slots there are.
            var exempt = details.Where(d => d.tax.VatRate == decimal.Zero).ToArray();
            if (exempt.Any())
            {
                sujeta.Add(new XElement("Exenta",
                    new XElement("DetalleExenta",
                        new XElement("CausaExencion", "E1"),
                        new XElement("BaseImponible", Amount(exempt.Sum(d => d.tax.Gross))))));
            }

            // Each non-zero-rate entry becomes its own DetalleIVA, so a vat id split by surcharge
            // appears twice, once with each flag.
            var taxed = details.Where(d => d.tax.VatRate != decimal.Zero).ToArray();
            if (taxed.Any())
            {
                sujeta.Add(new XElement("NoExenta",
                    new XElement("DetalleNoExenta",
                        new XElement("TipoNoExenta", "S1"),
                        new XElement("DesgloseIVA", taxed.Select(d => CreateDetalleIVA(d.tax, d.surchargeOrSimplified))))));
            }

            return sujeta;
        }

        private static XElement CreateDetalleIVA(TaxAmount tax, bool surchargeOrSimplified)
        {
            var detalle = new XElement("DetalleIVA",
                new XElement("BaseImponible", Amount(tax.Gross)),
                new XElement("TipoImpositivo", Amount(tax.VatPercentage)),
                new XElement("CuotaImpuesto", Amount(tax.Tax)));
            // Surcharge rate and amount are written only when the entry carries a surcharge
            // amount.
            if (tax.Surcharge != decimal.Zero)
            {
                detalle.Add(new XElement("TipoRecargoEquivalencia", Amount(tax.SurchargePercentage)),
                    new XElement("CuotaRecargoEquivalencia", Amount(tax.Surcharge)));
            }
            detalle.Add(new XElement("OperacionEnRecargoDeEquivalenciaORegimenSimplificado", surchargeOrSimplified ? "S" : "N"));
            return detalle;
        }

        private static string Amount(decimal amount)
        {
            // Two decimals with a dot and no grouping: 1234.5 becomes 1234.50, and negative
            // amounts keep their minus sign.
            return amount.ToString("F2", CultureInfo.InvariantCulture);
        }

        private static string Truncate(string text, int maxLength)
        {
            // A null text is written as an empty element.
            text = text ?? string.Empty;
            return text.Length <= maxLength ? text : text.Substring(0, maxLength);
        }

        /// <summary>
        /// Enveloped XAdES-EPES signature: RSA-SHA256 over the whole document and over the signed
        /// properties (signing time, certificate digest and the region's signature policy).
        /// </summary>
        private static string Sign(XElement ticketBai, X509Certificate2 certificate, TicketBAIDataParams tbaiDataParams)
        {
            // Whitespace nodes are kept, so they are loaded and digested as they are.
            var document = new XmlDocument { PreserveWhitespace = true };
            using (var reader = ticketBai.CreateReader())
            {
                document.Load(reader);
            }

            // A fresh id for each signature ties the signed-properties reference and the
            // QualifyingProperties Target to this signature only.
            var signatureId = "Signature-" + Guid.NewGuid().ToString("N");
            var signedPropertiesId = signatureId + "-SignedProperties";

            var signedXml = new XadesSignedXml(document) { SigningKey = certificate.GetRSAPrivateKey() };
            signedXml.Signature.Id = signatureId;
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;
            signedXml.SignedInfo.SignatureMethod = RSA_SHA256_URL;

            // An empty URI refers to the whole document; the enveloped transform removes the
            // signature element itself before digesting.
            var documentReference = new Reference("") { DigestMethod = SHA256_URL };
            documentReference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(documentReference);

            var keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(certificate));
            signedXml.KeyInfo = keyInfo;

            var qualifyingProperties = CreateQualifyingProperties(document, signatureId, signedPropertiesId, certificate, tbaiDataParams);
            // The qualifying properties travel inside the signature as a ds:Object. The second
            // reference finds them by Id through XadesSignedXml while they are not yet part of the
            // document.
            signedXml.AddObject(new DataObject { Data = qualifyingProperties.SelectNodes(".") });

            var propertiesReference = new Reference("#" + signedPropertiesId) { DigestMethod = SHA256_URL, Type = "http://uri.etsi.org/01903#SignedProperties" };
            // Exclusive canonicalization: the properties are digested detached, before the signature
            // joins the document, and must not pick up the document's namespaces when verified.
            propertiesReference.AddTransform(new XmlDsigExcC14NTransform());
            signedXml.AddReference(propertiesReference);

            // The signature is computed first and only then appended to the root, as the enveloped
            // transform expects; the returned string is the whole signed document.
            signedXml.ComputeSignature();
            document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
            return document.OuterXml;
        }

        private static XmlElement CreateQualifyingProperties(XmlDocument document, string signatureId, string signedPropertiesId, X509Certificate2 certificate, TicketBAIDataParams tbaiDataParams)
        {
            // These local builders create nodes owned by the target document, with xades or ds
            // prefixes, so the nodes can later sit inside the signature.
            XmlElement Xades(string name, params XmlNode[] children)
            {
                var element = document.CreateElement("xades", name, XADES_NS);
                children.Each(c => element.AppendChild(c));
                return element;
            }

            XmlElement Ds(string name, string text = null, string algorithm = null)
            {
                var element = document.CreateElement("ds", name, SignedXml.XmlDsigNamespaceUrl);
                if (algorithm != null) element.SetAttribute("Algorithm", algorithm);
                if (text != null) element.InnerText = text;
                return element;
            }

            XmlElement XadesText(string name, string text)
            {
                var element = Xades(name);
                element.InnerText = text;
                return element;
            }

            string certificateDigest;
            using (var sha256 = SHA256.Create())
            {
                // The signing certificate is identified by the base64 SHA-256 digest of its DER
                // encoding.
                certificateDigest = Convert.ToBase64String(sha256.ComputeHash(certificate.RawData));
            }

            // SigningTime is local time with its UTC offset; the policy identifier and its digest
            // are taken from the parameters unchanged.
            var signedProperties = Xades("SignedProperties",
                Xades("SignedSignatureProperties",
                    XadesText("SigningTime", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture)),
                    Xades("SigningCertificate",
                        Xades("Cert",
                            Xades("CertDigest", Ds("DigestMethod", algorithm: SHA256_URL), Ds("DigestValue", certificateDigest)),
                            Xades("IssuerSerial",
                                Ds("X509IssuerName", certificate.Issuer),
                                Ds("X509SerialNumber", ToDecimalString(certificate.GetSerialNumber()))))),
                    Xades("SignaturePolicyIdentifier",
                        Xades("SignaturePolicyId",
                            Xades("SigPolicyId", XadesText("Identifier", tbaiDataParams.SignatureIdentifier)),
                            Xades("SigPolicyHash", Ds("DigestMethod", algorithm: SHA256_URL), Ds("DigestValue", tbaiDataParams.SignatureHash))))));
            signedProperties.SetAttribute("Id", signedPropertiesId);

            var qualifyingProperties = Xades("QualifyingProperties", signedProperties);
            qualifyingProperties.SetAttribute("Target", "#" + signatureId);
            qualifyingProperties.SetAttribute("xmlns:ds", SignedXml.XmlDsigNamespaceUrl);
            qualifyingProperties.SetAttribute("xmlns:xades", XADES_NS);
            return qualifyingProperties;
        }

        /// <summary>
        /// The certificate serial number (little-endian bytes) as an unsigned decimal integer.
        /// </summary>
        private static string ToDecimalString(byte[] littleEndianSerial)
        {
            // GetSerialNumber returns the bytes least significant first. Appending a zero byte
            // keeps BigInteger from reading them as negative: the single byte 0xFF would give -1,
            // and padded it gives 255.
            var value = new System.Numerics.BigInteger(littleEndianSerial.Concat(new byte[] { 0 }).ToArray());
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Lets the signed-properties reference resolve its Id inside the signature's own objects,
        /// which are not yet part of the document while the signature is computed.
        /// </summary>
        private class XadesSignedXml : SignedXml
        {
            public XadesSignedXml(XmlDocument document) : base(document)
            {
            }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                // Ids in the document are tried first; otherwise each data object's nodes are
                // searched, which is where the signed properties sit during ComputeSignature.
                var element = base.GetIdElement(document, idValue);
                if (element != null)
                {
                    return element;
                }

                foreach (DataObject dataObject in Signature.ObjectList)
                {
                    foreach (XmlNode node in dataObject.Data)
                    {
                        // The id is placed inside single quotes in the XPath; the ids built in
                        // Sign contain no quotes.
                        var found = node.SelectSingleNode("descendant-or-self::*[@Id='" + idValue + "']") as XmlElement;
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }

                return null;
            }
        }
    }
}
