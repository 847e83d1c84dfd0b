/*
 * Each test stands up a one-shot HTTPS server on a loopback port the system picks, points a
 * temporary server settings file at it, and has VerifactuDataSubmitter send invoices made by
 * CreateInvoice. Serve runs on a task, reads one request through TLS, sends back a fixed SOAP
 * answer and returns the request body. The first test checks that body for the records sent. The
 * answer is read back per invoice into statuses and error texts. The certificate callback is
 * global to the process, so it is swapped for one that accepts any certificate and put back in
 * finally. The listener is stopped and the settings file deleted there too.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Verifactu.Impl;
using CALVILIO.POS.Server.VerifactuService;
using log4net;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The tax agency's service cannot be reached here: a TLS listener on loopback, at the address
    /// the server settings give, takes the request and gives the agency's answer.
    /// </summary>
    public class VerifactuDataSubmitterTests
    {
        /// <summary>
        /// These namespaces serve as the answers' r and i prefixes, the answer element's and the
        /// invoice id's respectively.
        /// </summary>
        private const string RESPONSE_NS = "https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaSuministro.xsd";
        private const string INFO_NS = "https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd";

        [Fact]
        public void Submitting_invoices_sends_their_records_to_the_service_of_the_settings_and_reads_its_answer_per_invoice()
        {
            // A self-signed certificate for 127.0.0.1 with its key (password "clave").
            var certificateFile = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "verifactu-test.pfx"));
            var certificate = new X509Certificate2(certificateFile, "clave");
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
            // the service address.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The overall ParcialmenteCorrecto, with one Correcto line and one Incorrecto line, is
            // expected to map to AcceptedWithWarnings, Accepted and Rejected.
            var answer = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                         $"<r:RespuestaRegFactuSistemaFacturacion xmlns:r=\"{RESPONSE_NS}\" xmlns:i=\"{INFO_NS}\"><r:CSV>CSV-1</r:CSV><r:TiempoEsperaEnvio>90</r:TiempoEsperaEnvio><r:EstadoEnvio>ParcialmenteCorrecto</r:EstadoEnvio>" +
                         "<r:RespuestaLinea><r:IDFactura><i:IDEmisorFactura>B00000000</i:IDEmisorFactura><i:NumSerieFactura>A-1</i:NumSerieFactura><i:FechaExpedicionFactura>01-12-2026</i:FechaExpedicionFactura></r:IDFactura><r:EstadoRegistro>Correcto</r:EstadoRegistro></r:RespuestaLinea>" +
                         "<r:RespuestaLinea><r:IDFactura><i:IDEmisorFactura>B00000000</i:IDEmisorFactura><i:NumSerieFactura>A-2</i:NumSerieFactura><i:FechaExpedicionFactura>01-12-2026</i:FechaExpedicionFactura></r:IDFactura><r:EstadoRegistro>Incorrecto</r:EstadoRegistro><r:CodigoErrorRegistro>1100</r:CodigoErrorRegistro><r:DescripcionErrorRegistro>Valor incorrecto</r:DescripcionErrorRegistro></r:RespuestaLinea>" +
                         "</r:RespuestaRegFactuSistemaFacturacion></s:Body></s:Envelope>";
            // Serve starts before the submit, so an accept is waiting when the submitter connects.
            var request = Task.Run(() => Serve(listener, certificate, answer));
            var previousValidation = ServicePointManager.ServerCertificateValidationCallback;
            // ServicePointManager's callback applies to the whole process, so the old one is kept
            // and put back in finally.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => true;
            // A new file name under the temp folder keeps this test's settings apart from any
            // other.
            var settingsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var store = new ServerSettingsStore(settingsFile);
                var settings = store.Load();
                // The address goes into the saved store, because the store is what the submitter
                // is given.
                settings.VerifactuServiceUrl = $"https://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/verifactu";
                store.Save(settings);
                // The issuer id here is the one the answer's lines echo and the NIF check below
                // expects.
                var sifSettings = new SifSettings("B00000000", "Emisor", "cert.p12", certificateFile, "clave", DateTime.Today);
                var first = CreateInvoice(sifSettings, "A-1");
                var second = CreateInvoice(sifSettings, "A-2");

                var result = new VerifactuDataSubmitter(LogManager.GetLogger(typeof(VerifactuDataSubmitterTests)), store).Submit(new[] { first, second });

                // The wait stops at 30 seconds if no request arrives, and request.Result is the
                // body Serve read.
                Assert.True(request.Wait(TimeSpan.FromSeconds(30)));
                // The namespace declaration is removed, so the NIF element matches whether or not
                // it carries one.
                Assert.Contains("<NIF>B00000000</NIF>", request.Result.Replace(" xmlns=\"" + INFO_NS + "\"", ""));
                Assert.Contains("A-1</NumSerieFactura>", request.Result);
                Assert.Contains("A-2</NumSerieFactura>", request.Result);
                Assert.Equal(VerifactuDataInvoiceStatus.AcceptedWithWarnings, result.Status);
                Assert.Equal("CSV-1", result.Csv);
                Assert.Equal(90, result.WaitingTime);
                Assert.Equal(VerifactuDataInvoiceStatus.Accepted, result.InvoiceSubmitStatuses[first].Status);
                Assert.Equal(VerifactuDataInvoiceStatus.Rejected, result.InvoiceSubmitStatuses[second].Status);
                // The rejection text is the error code and description joined by ": ".
                Assert.Equal("1100: Valor incorrecto", result.InvoiceSubmitStatuses[second].Description);
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = previousValidation;
                listener.Stop();
                File.Delete(settingsFile);
            }
        }

        [Fact]
        public void An_answer_in_ISO_8859_15_is_read_with_its_accents()
        {
            var certificateFile = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "verifactu-test.pfx"));
            var certificate = new X509Certificate2(certificateFile, "clave");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var answer = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                         $"<r:RespuestaRegFactuSistemaFacturacion xmlns:r=\"{RESPONSE_NS}\" xmlns:i=\"{INFO_NS}\"><r:TiempoEsperaEnvio>60</r:TiempoEsperaEnvio><r:EstadoEnvio>Incorrecto</r:EstadoEnvio>" +
                         "<r:RespuestaLinea><r:IDFactura><i:IDEmisorFactura>B00000000</i:IDEmisorFactura><i:NumSerieFactura>A-1</i:NumSerieFactura><i:FechaExpedicionFactura>01-12-2026</i:FechaExpedicionFactura></r:IDFactura><r:EstadoRegistro>Incorrecto</r:EstadoRegistro><r:CodigoErrorRegistro>1100</r:CodigoErrorRegistro><r:DescripcionErrorRegistro>Fecha de expedición errónea</r:DescripcionErrorRegistro></r:RespuestaLinea>" +
                         "</r:RespuestaRegFactuSistemaFacturacion></s:Body></s:Envelope>";
            // Serve encodes the answer in ISO-8859-15 and says so in Content-Type, so the accents
            // read right only if the submitter decodes by that charset.
            var request = Task.Run(() => Serve(listener, certificate, answer, "ISO-8859-15"));
            var previousValidation = ServicePointManager.ServerCertificateValidationCallback;
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => true;
            var settingsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var store = new ServerSettingsStore(settingsFile);
                var settings = store.Load();
                settings.VerifactuServiceUrl = $"https://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/verifactu";
                store.Save(settings);
                var invoice = CreateInvoice(new SifSettings("B00000000", "Emisor", "cert.p12", certificateFile, "clave", DateTime.Today), "A-1");

                var result = new VerifactuDataSubmitter(LogManager.GetLogger(typeof(VerifactuDataSubmitterTests)), store).Submit(new[] { invoice });

                Assert.True(request.Wait(TimeSpan.FromSeconds(30)));
                Assert.Equal(VerifactuDataInvoiceStatus.Rejected, result.InvoiceSubmitStatuses[invoice].Status);
                Assert.Equal("1100: Fecha de expedición errónea", result.InvoiceSubmitStatuses[invoice].Description);
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = previousValidation;
                listener.Stop();
                File.Delete(settingsFile);
            }
        }

        private static Invoice CreateInvoice(SifSettings sifSettings, string number)
        {
            var record = new RegistroFacturaType
            {
                Item = new RegistroFacturacionAltaType { IDFactura = new IDFacturaExpedidaType { IDEmisorFactura = sifSettings.Cif, NumSerieFactura = number, FechaExpedicionFactura = "01-12-2026" } }
            };
            // CreateInstance with nonPublic true builds the Invoice through its parameterless
            // constructor even if that constructor is not public.
            var invoice = (Invoice)Activator.CreateInstance(typeof(Invoice), true);
            // The private verifactuData field is set by reflection with the serialized record the
            // submitter sends. If the field is renamed, GetField returns null and this line
            // throws.
            typeof(Invoice).GetField("verifactuData", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(invoice, new VerifactuData(sifSettings, XmlSerializer<RegistroFacturaType>.Serialize(record), null, "", ""));
            return invoice;
        }

        /// <summary>
        /// Takes one HTTPS request, answers it with the given SOAP body in the given charset and returns the request body.
        /// </summary>
        internal static string Serve(TcpListener listener, X509Certificate2 certificate, string answer, string charset = "utf-8")
        {
            using (var client = listener.AcceptTcpClient())
            using (var ssl = new SslStream(client.GetStream(), false, (sender, cert, chain, errors) => true))
            {
                // TLS 1.2 only, with no client certificate asked for and no revocation check.
                ssl.AuthenticateAsServer(certificate, false, System.Security.Authentication.SslProtocols.Tls12, false);
                var received = new MemoryStream();
                var buffer = new byte[8192];
                int headerEnd;
                // Reading goes on until the header end appears in what has arrived, and each pass
                // rescans the whole buffer.
                while ((headerEnd = IndexOfHeaderEnd(received)) < 0)
                    received.Write(buffer, 0, ssl.Read(buffer, 0, buffer.Length));
                var headers = Encoding.ASCII.GetString(received.ToArray(), 0, headerEnd);
                // The body length comes from Content-Length, matched without regard to case; 15 is
                // the length of "Content-Length:".
                var lengthHeader = Array.Find(headers.Split('\n'), h => h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
                var length = int.Parse(lengthHeader.Substring(15).Trim());
                // headerEnd + 4 skips the blank line. With headers ending at 200 and a length of
                // 1000, reading goes on until 1204 bytes are in.
                while (received.Length < headerEnd + 4 + length)
                    received.Write(buffer, 0, ssl.Read(buffer, 0, buffer.Length));
                // The request body is decoded as UTF-8.
                var body = Encoding.UTF8.GetString(received.ToArray(), headerEnd + 4, length);

                // The answer is encoded in the requested charset, and its byte count, not its char
                // count, goes into Content-Length.
                var content = Encoding.GetEncoding(charset).GetBytes(answer);
                // Connection: close tells the client not to reuse the connection, since Serve
                // takes only one request.
                var head = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset={charset}\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n");
                ssl.Write(head, 0, head.Length);
                ssl.Write(content, 0, content.Length);
                ssl.Flush();
                return body;
            }
        }

        /// <summary>
        /// This gives the index of the first CRLF CRLF in everything received so far, or -1 if it
        /// has not yet arrived.
        /// </summary>
        private static int IndexOfHeaderEnd(MemoryStream received)
        {
            var text = Encoding.ASCII.GetString(received.ToArray());
            return text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
        }
    }
}
