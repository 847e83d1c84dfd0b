/*
 * Turns on the TicketBAI or Verifactu communications on workplace 1, sells and closes an invoice,
 * and starts the matching background manager. The manager sends the record to a TLS listener on a
 * loopback port picked when the server settings are built. A background task answers one request
 * with a canned XML reply and hands back the request text. The test then checks what was sent and
 * polls the database until the record leaves its pending status. Each test stops the manager and
 * the listener in a finally block, so a failing assertion leaves neither running.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Server.TBAI;
using CALVILIO.POS.Server.Verifactu;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A closed invoice's fiscal record sent by the server's background manager, as
    /// BackgroundServiceManager starts it, to the address of the server settings: a TLS listener on
    /// loopback standing for the TicketBAI territory's service or the tax agency's Verifactu service.
    /// </summary>
    public class FiscalRecordsTests : ServerOverHttp
    {
        /// <summary>
        /// Loaded once for the class. The same PKCS#12 bytes, opened with the password "clave",
        /// serve as the issuer certificate in the fiscal settings and as the listener's TLS
        /// certificate.
        /// </summary>
        private static readonly byte[] CertificateFile = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "verifactu-test.pfx"));
        private readonly TcpListener listener;

        /// <summary>
        /// Port 0 lets the operating system choose a free port, so parallel runs do not collide.
        /// </summary>
        public FiscalRecordsTests() : this(new TcpListener(IPAddress.Loopback, 0)) { }

        /// <summary>
        /// The listener is passed in so the settings lambda can start it and read its port before
        /// the base constructor writes the settings.
        /// </summary>
        private FiscalRecordsTests(TcpListener listener) : base(settings =>
        {
            // Start must come first: LocalEndpoint only carries the chosen port once the listener
            // is bound.
            listener.Start();
            var url = $"https://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            settings.EnableTicketBAIModule = true;
            settings.TicketBAIEnvironment = TicketBAIEnvironment.Test;
            settings.TicketBAIServiceUrl = url + "tbai";
            settings.VerifactuEnvironment = VerifactuEnvironment.Test;
            settings.VerifactuServiceUrl = url + "verifactu";
        })
        {
            this.listener = listener;
        }

        [Fact]
        public void A_closed_invoices_ticketbai_record_is_sent_to_the_territorys_service_and_marked_accepted()
        {
            SetUpWorkplace(w =>
            {
                w.EnableTicketBAI = true;
                w.EnableTicketBAICommunications = true;
                w.TicketBAISettings = new TicketBAISettings("B00000000", "Emisor", "cert.p12", "clave", CertificateFile, TicketBAIFiscalRegion.Alava,
                    TicketBAICertType.LegalPerson, "", TicketBAITaxRegime.General, null, false, false);
            });
            SellTwoApplesAndClose();

            // Answer is called before the manager starts, so the listener is already waiting when
            // the first record goes out.
            var request = Answer("<TicketBaiResponse><Salida><Estado>00</Estado></Salida></TicketBaiResponse>");
            var manager = IoC.Container.Resolve<ITicketBAISystemManager>();
            manager.Start();
            try
            {
                Assert.True(request.Wait(TimeSpan.FromSeconds(60)));
                // Spaces are removed first, so the check holds however the sender spaces the XML
                // it writes.
                Assert.Contains("<SerieFactura>T</SerieFactura><NumFactura>1</NumFactura>", request.Result.Replace(" ", ""));
                // "0" is the pending prefix. WaitForStatus returns once the status no longer
                // starts with it, or after about ten seconds.
                Assert.Equal(((int)TicketBAIDataSubmissionStatus.Accepted).ToString(), WaitForStatus("select Status from TicketBAIData", "0"));
            }
            finally
            {
                manager.Stop();
                listener.Stop();
            }
        }

        [Fact]
        public void A_standalone_installations_verifactu_record_is_sent_with_the_invoices_number_and_amount_and_marked_accepted()
        {
            SetUpWorkplace(w =>
            {
                var sifSettings = new SifSettings("B00000000", "Emisor", "cert.p12", CertificateFile, "clave", DateTime.Today.AddDays(-1));
                // The SifSettings are saved in the same session before the workplace is pointed at
                // them.
                UnitOfWork.CurrentSession.Save(sifSettings);
                w.SifSettings = sifSettings;
                w.EnableVerifactu = true;
            });
            SellTwoApplesAndClose();

            const string ns = "https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/";
            // The reply's line repeats the issuer, the serial "T-1" and today's date in
            // dd-MM-yyyy, the values of the record the test expects to be sent. The reply also
            // carries the code "CSV-1", which the final assertion expects to be stored with the
            // record.
            var request = Answer("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                                 $"<r:RespuestaRegFactuSistemaFacturacion xmlns:r=\"{ns}RespuestaSuministro.xsd\" xmlns:i=\"{ns}SuministroInformacion.xsd\"><r:CSV>CSV-1</r:CSV><r:TiempoEsperaEnvio>60</r:TiempoEsperaEnvio><r:EstadoEnvio>Correcto</r:EstadoEnvio>" +
                                 $"<r:RespuestaLinea><r:IDFactura><i:IDEmisorFactura>B00000000</i:IDEmisorFactura><i:NumSerieFactura>T-1</i:NumSerieFactura><i:FechaExpedicionFactura>{DateTime.Today:dd-MM-yyyy}</i:FechaExpedicionFactura></r:IDFactura><r:EstadoRegistro>Correcto</r:EstadoRegistro></r:RespuestaLinea>" +
                                 "</r:RespuestaRegFactuSistemaFacturacion></s:Body></s:Envelope>");
            var manager = IoC.Container.Resolve<IVerifactuSystemManager>();
            // The listener's certificate is its own: the service client takes it here.
            var previousValidation = ServicePointManager.ServerCertificateValidationCallback;
            // ServicePointManager's callback is static for the whole process. The previous one is
            // saved above and restored in the finally block, so other tests keep their own
            // validation.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => true;
            manager.Start();
            try
            {
                Assert.True(request.Wait(TimeSpan.FromSeconds(60)));
                Assert.Contains("T-1</NumSerieFactura>", request.Result);
                Assert.Contains("3.00</ImporteTotal>", request.Result);
                // The expected value is the status number and the stored code joined by "|", for
                // example the Accepted value followed by "|CSV-1". "0|" matches only a row still
                // at status 0 with no code stored yet.
                Assert.Equal(((int)VerifactuDataInvoiceStatus.Accepted).ToString() + "|CSV-1", WaitForStatus("select Status, Csv from VerifactuData", "0|"));
            }
            finally
            {
                manager.Stop();
                ServicePointManager.ServerCertificateValidationCallback = previousValidation;
                listener.Stop();
            }
        }

        /// <summary>
        /// Runs VerifactuDataSubmitterTests.Serve on a pool thread with the listener's certificate.
        /// The task's result, as the assertions read it, is the text of the request it received.
        /// </summary>
        private Task<string> Answer(string answer)
        {
            var certificate = new X509Certificate2(CertificateFile, "clave");
            return Task.Run(() => VerifactuDataSubmitterTests.Serve(listener, certificate, answer));
        }

        /// <summary>
        /// Commits the change to workplace 1 in its own unit of work, so the manager sees it when
        /// it starts.
        /// </summary>
        private static void SetUpWorkplace(Action<Workplace> change)
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                change(UnitOfWork.CurrentSession.Get<Workplace>(1));
                tx.Commit();
            }
        }

        /// <summary>The record's status once the manager has committed the answer (it leaves the pending one).</summary>
        private string WaitForStatus(string sql, string pending)
        {
            // Polls at most 100 times, 100 ms apart, while the single row still starts with the
            // pending prefix. The final read is returned even if the wait ran out, so the caller's
            // assertion reports the status that was left.
            for (var i = 0; i < 100 && Query(sql).Single().StartsWith(pending); i++) Thread.Sleep(100);
            return Query(sql).Single();
        }
    }
}
