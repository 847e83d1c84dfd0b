using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using log4net;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.TBAI.Impl
{
  /// <summary>
  /// Files one invoice with a provincial register that takes the signed TicketBAI file as it is
  /// (Araba, Gipuzkoa): posts the stored XML with the taxpayer's PKCS#12 certificate and maps the
  /// reply's state to accepted or rejected; an HTTP failure is retried later.
  /// </summary>
  public abstract class XmlTicketBAIDataSubmitter : ITicketBAIDataSubmitter
  {
    private const string STATE_RECEIVED = "00";

    private readonly ServerSettings settings;
    private readonly ILog log;

    protected XmlTicketBAIDataSubmitter(ILog log, IObjectPersister<ServerSettings> settingsStore)
    {
      this.log = log;
      settings = settingsStore.Load();
    }

    public SubmitResult Submit(Invoice invoice)
    {
      // Loaded by the certificate's constructor: the PKCS#12 that X509CertificateLoader rebuilds
      // is not read by Mono.
      var certificate = new X509Certificate2(invoice.TBAISettings.CertFileContent, invoice.TBAISettings.CertPassword);
      var client = HttpClientFactory.GetOrCreateForCertificate(certificate);
      var url = string.IsNullOrEmpty(settings.TicketBAIServiceUrl)
        ? invoice.TBAISettings.FiscalRegion.GetTicketBAIUploadInvoiceUrl(settings.TicketBAIEnvironment)
        : settings.TicketBAIServiceUrl;

      using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, url))
      {
        requestMessage.Content = new ByteArrayContent(Encoding.UTF8.GetBytes(invoice.TicketBAIData.XmlDetails));
        requestMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/xml") { CharSet = "UTF-8" };

        using (var response = client.Send(requestMessage))
        {
          var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
          log.DebugFormat("TBAI Response: {0}", body);

          if (!response.IsSuccessStatusCode)
            return SubmitResult.HandleHttpError(invoice, $"{(int)response.StatusCode} {response.ReasonPhrase}. {body}");

          try
          {
            var doc = XDocument.Parse(body);
            if (doc.Descendants().First(x => x.Name.LocalName == "Estado").Value == STATE_RECEIVED)
              return SubmitResult.HandleSubmissionAccepted(invoice, "");

            var errors = doc.Descendants().Where(x => x.Name.LocalName == "ResultadosValidacion")
              .Select(x => string.Join(" ", x.Elements().Select(e => e.Value)));
            return SubmitResult.HandleSubmissionRejected(invoice, string.Join(" / ", errors));
          }
          catch (Exception ex)
          {
            log.Error("No se ha podido interpretar la respuesta de TicketBAI", ex);
            return SubmitResult.HandleTransientError(invoice, body);
          }
        }
      }
    }
  }
}
