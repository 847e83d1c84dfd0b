/*
 * Sends one invoice's TicketBAI record to the LROE upload service and turns the reply into a
 * SubmitResult. Submit calls CreateBody, which wraps the invoice's TicketBai XML in base64 inside
 * a model 140 or 240 envelope and checks it against embedded XSDs. Submit then gzips the body and
 * posts it with the invoice's client certificate and the eus-bizkaia-n3 headers. HandleResponse
 * decides the outcome from a response header, reading the body only on failure. The certificate
 * type selects the model: LegalPerson gives 140, and every other type gives 240.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using log4net;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.TBAI.Xsd;
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.TBAI.Impl
{
  public class VizcayaTicketBAIDataSubmitter : ITicketBAIDataSubmitter
  {
    /// <summary>
    /// These names are looked up first among the response headers and then among the content
    /// headers.
    /// </summary>
    private const string HEADER_RESPONSE_TYPE = "eus-bizkaia-n3-tipo-respuesta";
    private const string HEADER_RESPONSE_CODE = "eus-bizkaia-n3-codigo-respuesta";
    private const string HEADER_RESPONSE_MESSAGE = "eus-bizkaia-n3-mensaje-respuesta";

    /// <summary>
    /// The technical-error code and ERROR_UNKNOWN count as transient, and the duplicate code gets
    /// its own result; any other code means rejection.
    /// </summary>
    private const string ERROR_TECHNICAL_ERROR = "B4_1000004";
    private const string ERROR_TAXPAYER_NOT_REGISTERED_IN_VOLUNTARY_SYSTEM = "B4_1000007";
    private const string ERROR_DUPLICATED_INVOICE = "B4_2000003";
    /// <summary>
    /// This is a local marker, not a service code. ExtractErrorDetails returns it when the body is
    /// empty or cannot be parsed, so such replies count as transient.
    /// </summary>
    private const string ERROR_UNKNOWN = "UNKNOWN";

    /// <summary>
    /// These are embedded resource names, loaded through GetXsdContent in ValidateBody.
    /// </summary>
    private const string LROE_PF_140_XSD_FILE_NAME = "LROE_PF_140_1_1_Ingresos_ConfacturaConSG_AltaPeticion_V1_0_2";
    private const string LROE_PJ_240_XSD_FILE_NAME = "LROE_PJ_240_1_1_FacturasEmitidas_ConSG_AltaPeticion_V1_0_2";

    private readonly ServerSettings settings;
    private readonly ILog log;
    private readonly ICreateTicketBAIDataParamsFactory paramsFactory;

    public VizcayaTicketBAIDataSubmitter(ILog log,
      IObjectPersister<ServerSettings> settingsStore,
      ICreateTicketBAIDataParamsFactory paramsFactory)
    {
      this.log = log;
      this.paramsFactory = paramsFactory;
      // Settings are loaded once here, so later changes to the stored settings are not seen by
      // this instance.
      settings = settingsStore.Load();
    }

    public SubmitResult Submit(Invoice invoice)
    {
      // These parameters are used only by CreateBody, for the Renta details on the LegalPerson
      // path.
      var tbaiDataParams = paramsFactory.Create(invoice.TBAISettings);
      // Loaded by the certificate's constructor: the PKCS#12 that X509CertificateLoader rebuilds
      // is not read by Mono.
      var certificate = new X509Certificate2(invoice.TBAISettings.CertFileContent, invoice.TBAISettings.CertPassword);
      // CreateBody throws ArgumentException on a schema failure, so an invalid body stops the
      // submission before any network call.
      var body = CreateBody(invoice, tbaiDataParams, invoice.TicketBAIData).ToString();
      // The XML is encoded as UTF-8 and then compressed, which matches the gzip Content-Encoding
      // header set below.
      var bodyToTransmit = Gzip(Encoding.UTF8.GetBytes(body));
      
      var client = HttpClientFactory.GetOrCreateForCertificate(certificate);

      // The target URL depends on both the invoice's fiscal region and the configured environment,
      // unless the settings give one.
      var url = string.IsNullOrEmpty(settings.TicketBAIServiceUrl)
        ? invoice.TBAISettings.FiscalRegion.GetTicketBAIUploadInvoiceUrl(settings.TicketBAIEnvironment)
        : settings.TicketBAIServiceUrl;

      using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, url))
      {
        requestMessage.Content = new ByteArrayContent(bodyToTransmit);
        requestMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        requestMessage.Content.Headers.ContentEncoding.Add("gzip");
        // TryAddWithoutValidation keeps these custom header values from being rejected by the
        // standard header format checks.
        requestMessage.Headers.TryAddWithoutValidation("eus-bizkaia-n3-version", "1.0");
        requestMessage.Headers.TryAddWithoutValidation("eus-bizkaia-n3-content-type", "application/xml");
        requestMessage.Headers.TryAddWithoutValidation("eus-bizkaia-n3-data", JsonConvert.SerializeObject(new
        {
          con = "LROE",
          apa = "1.1",
          inte = new { nif = invoice.TBAISettings.Cif, nrs = invoice.TBAISettings.FiscalName },
          drs = new
          {
            mode = invoice.TBAISettings.CertType == TicketBAICertType.LegalPerson ? "140" : "240",
            ejer = invoice.TicketBAIData.FiscalYear
          }
        }, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii }));

        // Send is synchronous, and the response is disposed right after HandleResponse, so the
        // body must be read inside that call.
        using (var response = client.Send(requestMessage))
        {
          return HandleResponse(response, invoice);
        }
      }
    }

    /// <summary>
    /// leaveOpen lets the GZipStream be disposed, which writes the gzip trailer, while the
    /// MemoryStream stays usable for ToArray.
    /// </summary>
    private static byte[] Gzip(byte[] data)
    {
      using (var compressedStream = new MemoryStream())
      {
        using (var zipStream = new GZipStream(compressedStream, CompressionMode.Compress, leaveOpen: true))
        {
          zipStream.Write(data, 0, data.Length);
        }

        return compressedStream.ToArray();
      }
    }


    /// <summary>
    /// The outcome depends only on the response-type header, never on the HTTP status code. A
    /// missing header throws ArgumentException instead of returning a result.
    /// </summary>
    private SubmitResult HandleResponse(HttpResponseMessage response, Invoice invoice)
    {
      string GetHeader(string name)
      {
        if (response.Headers.TryGetValues(name, out var values))
           return values.FirstOrDefault();

        if (response.Content.Headers.TryGetValues(name, out values))
          return values.FirstOrDefault();

        return null;
      }

      // The value is lowercased, so "Correcto" and "CORRECTO" both count as accepted, and a
      // missing header becomes empty.
      var responseType = (GetHeader(HEADER_RESPONSE_TYPE) ?? string.Empty).ToLowerInvariant();
      if (string.IsNullOrEmpty(responseType))
        throw new ArgumentException("En la respuesta la cabecera no dispone del campo " + HEADER_RESPONSE_TYPE);

      if (responseType == "correcto")
        return SubmitResult.HandleSubmissionAccepted(invoice, "");

      // Si no es correcto es que hay errores, vamos a extraer los datos del error en la respuesta.
      var headerErrorCode = GetHeader(HEADER_RESPONSE_CODE);
      // Either header may be missing, in which case FormatError receives null for it.
      var headerError = FormatError(headerErrorCode, GetHeader(HEADER_RESPONSE_MESSAGE));

      var (bodyErrorCode, bodyError) = ExtractErrorDetails(response);

      // Example: header text H with body code B4_2000003 and body text T gives "H / B4_2000003 /
      // T".
      var error = $"{headerError} / {bodyErrorCode} / {bodyError}";

      // The duplicate check comes before the transient check and returns an empty message instead
      // of the combined error.
      if (IsDuplicatedInvoice(bodyErrorCode))
        return SubmitResult.HandleDuplicatedInvoice(invoice, "");

      // An empty or unparsable body yields ERROR_UNKNOWN, so it is treated as transient rather
      // than rejected.
      if (IsTransientError(bodyErrorCode))
        return SubmitResult.HandleTransientError(invoice, error);

      return SubmitResult.HandleSubmissionRejected(invoice, error);
    }

    private (string, string) ExtractErrorDetails(HttpResponseMessage response)
    {
      string body;
      // StreamReader falls back to UTF-8 when the body has no byte order mark.
      using (var stream = response.Content.ReadAsStream())
      using (var reader = new StreamReader(stream, detectEncodingFromByteOrderMarks: true))
        body = reader.ReadToEnd();

      log.DebugFormat("TBAI Response: {0}", body);

      // An empty body yields ERROR_UNKNOWN with the text "<vacío>".
      if (string.IsNullOrEmpty(body))
        return (ERROR_UNKNOWN, "<vacío>");

      // La estrategia consiste en parsear la respuesta como fuente XML y a cada paso
      // evaluar si se dispone de los datos necesarios para elaborar un mensaje de error.
      // Si en algún punto no podemos extraer los datos, caerá en el bloque catch que se
      // encargará de loguear la excepción y se devolverá el error desconocido (unknown).
      try
      {
        var doc = XDocument.Parse(body);

        // Descendants with an unqualified name matches only elements in no namespace. First throws
        // when nothing matches, which lands in the catch, and only the first error code is used.
        var code = doc.Descendants("CodigoErrorRegistro").First().Value;

        var descripcion = doc.Descendants("DescripcionErrorRegistroES").First();

        return (code, FormatError(code, descripcion.Value));
      }
      catch (Exception e)
      {
        // Any failure is logged as a warning and control falls through to the unknown-error
        // return.
        log.Warn("No se ha podido extraer el mensaje de error", e);
      }

      // Si no se ha podido realizar la extracción de un mensaje elaborado lo devuelve
      // completo tal cual lo ha recibido.

      return (ERROR_UNKNOWN, body);
    }

    private static bool IsDuplicatedInvoice(string errorCode)
    {
      return errorCode == ERROR_DUPLICATED_INVOICE;
    }

    private static bool IsTransientError(string errorCode)
    {
      // IsIn checks the code against the technical-error code and ERROR_UNKNOWN.
      return errorCode.IsIn(ERROR_TECHNICAL_ERROR, ERROR_UNKNOWN);
    }

    private static string FormatError(string code, string message)
    {
      // The localized message receives the text first and the code second.
      return Localize.Text(Msg.MSG_TBAI_ERROR_CODE, message, code);
    }

    /// <summary>
    /// Builds the Cabecera and the detail section, wraps them in the root element of the model
    /// chosen by CertType, and validates the result. It returns the document only if validation
    /// produced neither errors nor warnings.
    /// </summary>
    public static XDocument CreateBody(Invoice invoice, TicketBAIDataParams tbaiDataParams, TicketBAIData data)
    {
      // These URIs also serve as the keys for the schemas in ValidateBody.
      var lroe140Ns = "https://www.batuz.eus/fitxategiak/batuz/LROE/esquemas/LROE_PF_140_1_1_Ingresos_ConfacturaConSG_AltaPeticion_V1_0_2.xsd";
      var lroe240Ns = "https://www.batuz.eus/fitxategiak/batuz/LROE/esquemas/LROE_PJ_240_1_1_FacturasEmitidas_ConSG_AltaPeticion_V1_0_2.xsd";

      // Apart from Modelo, Ejercicio and the taxpayer data, every header value here is fixed.
      var cabecera = new XElement("Cabecera",
        new XElement("Modelo", invoice.TBAISettings.CertType == TicketBAICertType.LegalPerson ? "140" : "240"),
        new XElement("Capitulo", "1"),
        new XElement("Subcapitulo", "1.1"),
        new XElement("Operacion", "A00"),
        new XElement("Version", "1.0"),
        new XElement("Ejercicio", data.FiscalYear.ToString()),
        new XElement("ObligadoTributario",
          new XElement("NIF", invoice.TBAISettings.Cif),
          new XElement("ApellidosNombreRazonSocial", invoice.TBAISettings.FiscalName)
        )
      );

      // The signed XML is stored as base64 text of its UTF-8 bytes, so it travels as opaque
      // content and is not parsed as nested XML.
      var inUtf8 = Encoding.UTF8.GetBytes(data.XmlDetails);
      var ticketBaiEntityBase64 = Convert.ToBase64String(inUtf8);

      var ticketBaiEntity = new XElement("TicketBai", ticketBaiEntityBase64);

      XElement emitidas;
      // For types other than LegalPerson the detail holds only the TicketBai element. For
      // LegalPerson it also carries a Renta element with one DetalleRenta per epigraph.
      if (invoice.TBAISettings.CertType != TicketBAICertType.LegalPerson)
      {
        emitidas = new XElement("FacturasEmitidas", new XElement("FacturaEmitida", ticketBaiEntity));
      }
      else
      {
        emitidas = new XElement("Ingresos",
          new XElement("Ingreso",
            ticketBaiEntity,
            new XElement("Renta", CreateDetalleRenta(invoice, tbaiDataParams))
          )
        );
      }

      var detalle = emitidas;

      // Only the root element is put in the model namespace; Cabecera and the detail elements are
      // built with no namespace.
      var lroe = invoice.TBAISettings.CertType == TicketBAICertType.LegalPerson ?
        new XElement("{" + lroe140Ns + "}LROEPF140IngresosConFacturaConSGAltaPeticion", new XAttribute("xmlns", lroe140Ns), cabecera, detalle) :
        new XElement("{" + lroe240Ns + "}LROEPJ240FacturasEmitidasConSGAltaPeticion", new XAttribute("xmlns", lroe240Ns), cabecera, detalle);

      var body = new XDocument(lroe);
      // Validation runs on the finished document, and any error or warning throws here.
      ValidateBody(body, lroe140Ns, lroe240Ns);

      return body;
    }

    /// <summary>
    /// Returns one DetalleRenta per epigraph found among the invoice lines. Each one carries an
    /// IRPF amount only when that group counts as mixed.
    /// </summary>
    private static XElement[] CreateDetalleRenta(Invoice invoice, TicketBAIDataParams tbaiDataParams)
    {
      // Calculamos los detalles totales de los IVAs para toda la factura para tomar como
      // referencia para el cálculo de líneas de las tasas impositivas, con presencia recargo de equivalencia y sin presencia de recargo de equivalencia.

      var vatWithSurchargeDetailsAll = TicketBAIDataFactory.BuildVatDetails(invoice, tbaiDataParams, true);
      // Both VAT summaries cover the whole invoice and are passed to the line builder as
      // reference.
      var vatWithoutSurchargeDetailsAll = TicketBAIDataFactory.BuildVatDetails(invoice, tbaiDataParams, false);

      // Generamos líneas de factura  (cada línea corresponde con una de las líneas de detalle de la factura), asigna los porcentajes de los impuestos a aplicar (tener en cuenta los descuentos, sobretasas y servicios).
      var lines = TicketBAIDataFactory.BuildInvoiceLines(invoice, vatWithSurchargeDetailsAll, vatWithoutSurchargeDetailsAll, tbaiDataParams);

      // Ahora agrupamos las lineas por epígrafe
      var details = lines.GroupBy(x => tbaiDataParams.GetSaleFormatEpigraph(x.ProductId, invoice.TBAISettings.Epigraph)).ToArray();

      // Si tenemos varias agrupaciones, estamos en un ticket mixto
      var invoiceHasMoreThanOneEpigraph = details.Count() > 1;

      // Example: with two epigraph groups, every group is marked mixed and gets an
      // ImporteIngresoIRPF, whatever its regime.
      return details
        .Select(group =>
        {
          // Determinamos el régimen aplicable a las líneas del epígrafe.
          var epigraphRegime = GetLineTaxRegimeClave(invoice, group, tbaiDataParams);

          // Determinamos los que tienen recargo de equivalencia   
          var hasSurcharge = group.Any(l => tbaiDataParams.SaleFormatHasSurcharge(l.ProductId));

          // Example: with a single epigraph, the Simplified regime and no surcharged product,
          // mixed is false, so IngresoAComputarIRPFDiferenteBaseImpoIVA is "N" and no amount is
          // written.
          var mixed = invoiceHasMoreThanOneEpigraph || epigraphRegime == TicketBAITaxRegime.MixedSimplifiedInOtherEpigraphs || hasSurcharge;

          // Epígrafe
          var detalleRenta = new XElement("DetalleRenta",
            new XElement("Epigrafe", group.Key),
            new XElement("IngresoAComputarIRPFDiferenteBaseImpoIVA", mixed ? "S" : "N"));

          if (mixed)
          {
            var amount =
                    group.Sum(l =>
                    {
                      // Example: under MixedSpecializedSimplifiedInOtherEpigraphs, take a
                      // surcharged line with net 10.00 and gross 11.00 and a plain line with net
                      // 5.00 and gross 6.00. The sum is 10.00 + 6.00, written as "16.00".
                      switch (epigraphRegime)
                      {
                        case TicketBAITaxRegime.Simplified:
                          return l.GrossAmount;
                        case TicketBAITaxRegime.MixedSimplifiedInOtherEpigraphs:
                          {
                            return l.NetAmount;
                          }
                        case TicketBAITaxRegime.MixedSpecializedSimplifiedInOtherEpigraphs:
                          {
                            return tbaiDataParams.SaleFormatHasSurcharge(l.ProductId) ? l.NetAmount : l.GrossAmount;
                          }
                        default:
                          throw new ArgumentException("Régimen {0} no soportado ".F(epigraphRegime));
                      }
                    });

            detalleRenta.Add(new XElement("ImporteIngresoIRPF", amount.ToString("F2", CultureInfo.InvariantCulture)));
          }

          // This element is added to every DetalleRenta after the optional amount.
          detalleRenta.Add(new XElement("CriterioCobrosYPagos", invoice.TBAISettings.AcceptPaymentCriteria ? "S" : "N"));

          return detalleRenta;
        })
        .ToArray();
    }

    /// <summary>
    /// The regime is read from the workplace settings reached through invoice.Pos, not from
    /// invoice.TBAISettings. Simplified and MixedSimplifiedInOtherEpigraphs are returned unchanged.
    /// Any other regime becomes MixedSpecializedSimplifiedInOtherEpigraphs when some line in the
    /// group has a surcharged product, and Simplified otherwise.
    /// </summary>
    private static TicketBAITaxRegime GetLineTaxRegimeClave(Invoice invoice, IEnumerable<TicketBAIDataFactory.LineDetails> lines, TicketBAIDataParams tbaiParams)
    {
      var regime = invoice.Pos.Workplace.TicketBAISettings.TaxRegime;

      if (regime == TicketBAITaxRegime.Simplified || regime == TicketBAITaxRegime.MixedSimplifiedInOtherEpigraphs)
        return regime;

      bool CalculateHasExtraCharge(TicketBAIDataFactory.LineDetails line) => tbaiParams.SaleFormatHasSurcharge(line.ProductId);

      return lines.Any(CalculateHasExtraCharge) ? TicketBAITaxRegime.MixedSpecializedSimplifiedInOtherEpigraphs : TicketBAITaxRegime.Simplified;
    }

    /// <summary>
    /// The two model schemas are keyed by their namespace and read from embedded XSD content.
    /// EmbeddedResourceXmlResolver handles any further schema references from the same resource
    /// location.
    /// </summary>
    private static void ValidateBody(XDocument document, XNamespace lroe140Ns, XNamespace lroe240Ns)
    {
      Dictionary<XNamespace, XmlReader> XmlResolver()
      {
        var schemas = new Dictionary<XNamespace, XmlReader>
        {
          {lroe140Ns, XmlReader.Create(new StringReader(LROE_PF_140_XSD_FILE_NAME.GetXsdContent(typeof(XsdNamespaceLocator))))},
          {lroe240Ns, XmlReader.Create(new StringReader(LROE_PJ_240_XSD_FILE_NAME.GetXsdContent(typeof(XsdNamespaceLocator))))}
        };
        return schemas;
      }

      var r = document.Validate(new EmbeddedResourceXmlResolver(typeof(XsdNamespaceLocator)), XmlResolver());
      if (r.HasErrors || r.HasWarnings)
      {
        // Union removes repeated messages, and each remaining message goes on its own line of the
        // exception text.
        var errors = r.Errors.Union(r.Warnings).Aggregate(new StringBuilder(), (x, y) => x.AppendLine(y));
        throw new ArgumentException("No se ha generado un cuerpo válido para la petición de entradas de TicketBAI. {0}".F(errors));
      }
    }
  }
}
