using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using log4net;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.VerifactuService;
using Server.TicketBai.SuministroInformacion;

namespace CALVILIO.POS.Server.Verifactu.Impl;

/// <summary>
/// Files a batch of Verifactu records, one per invoice, with the tax agency's web service at the
/// address of the server settings, under the certificate of the invoices' SIF settings, and maps
/// the answer to a status per invoice; a communication failure is retried later.
/// </summary>
public class VerifactuDataSubmitter : IVerifactuDataSubmitter
{
    private const int DEFAULT_WAITING_TIME = 60;

    private readonly ServerSettings settings;
    private readonly ILog log;

    public VerifactuDataSubmitter(ILog log, IObjectPersister<ServerSettings> settingsStore)
    {
        this.log = log;
        settings = settingsStore.Load();
    }

    public VerifactuSubmitResult Submit(Invoice[] invoices)
    {
        // A batch holds the records of one SIF settings (see VerifactuSystemManager).
        var sifSettings = invoices[0].VerifactuData.SifSettings;
        var records = invoices.ToDictionary(i => i, i => XmlSerializer<RegistroFacturaType>.Deserialize(i.VerifactuData.XmlDetails));
        var request = new RegFactuSistemaFacturacion
        {
            Cabecera = new CabeceraType { ObligadoEmision = new PersonaFisicaJuridicaESType { NombreRazon = sifSettings.FiscalName, NIF = sifSettings.Cif } },
            RegistroFactura = invoices.Select(i => records[i]).ToArray()
        };

        // Loaded by the certificate's constructor: the PKCS#12 that X509CertificateLoader rebuilds
        // is not read by Mono.
        var certificate = new X509Certificate2(sifSettings.CertFileContent, sifSettings.CertPassword);
        var client = VerifactuSoapClientFactory.Create(certificate, settings.VerifactuServiceUrl);
        RespuestaRegFactuSistemaFacturacionType response;
        try
        {
            response = client.RegFactuSistemaFacturacion(request);
            client.Close();
        }
        catch (Exception e) when (e is CommunicationException || e is TimeoutException)
        {
            client.Abort();
            log.Warn("No se han podido enviar los registros Verifactu", e);
            return VerifactuSubmitResult.TransientError(invoices, e.Message);
        }
        log.DebugFormat("Verifactu Response: {0} {1}", response.EstadoEnvio, response.CSV);

        // Invoices the answer does not name stay pending, to be sent again.
        var statuses = invoices.ToDictionary(i => i, i => new VerifactuInvoiceSubmissionDescription { Status = VerifactuDataInvoiceStatus.PendingRetry });
        foreach (var line in response.RespuestaLinea ?? new RespuestaExpedidaType[0])
        {
            var invoice = invoices.FirstOrDefault(i => ((RegistroFacturacionAltaType)records[i].Item).IDFactura.NumSerieFactura == line.IDFactura.NumSerieFactura);
            if (invoice != null) statuses[invoice] = Describe(line);
        }

        int waitingTime;
        if (!int.TryParse(response.TiempoEsperaEnvio, out waitingTime)) waitingTime = DEFAULT_WAITING_TIME;

        switch (response.EstadoEnvio)
        {
            case EstadoEnvioType.Correcto:
                return VerifactuSubmitResult.SubmissionAccepted(statuses, waitingTime, response.CSV);
            case EstadoEnvioType.ParcialmenteCorrecto:
                return VerifactuSubmitResult.SubmissionAcceptedWithErrors(statuses, waitingTime, response.CSV);
            default:
                return VerifactuSubmitResult.SubmissionRejected(statuses, waitingTime);
        }
    }

    private static VerifactuInvoiceSubmissionDescription Describe(RespuestaExpedidaType line)
    {
        var error = string.IsNullOrEmpty(line.CodigoErrorRegistro) ? "" : "{0}: {1}".F(line.CodigoErrorRegistro, line.DescripcionErrorRegistro);
        switch (line.EstadoRegistro)
        {
            case EstadoRegistroType.Correcto:
                return new VerifactuInvoiceSubmissionDescription { Status = VerifactuDataInvoiceStatus.Accepted };
            case EstadoRegistroType.AceptadoConErrores:
                return new VerifactuInvoiceSubmissionDescription { Status = VerifactuDataInvoiceStatus.AcceptedWithWarnings, Description = error };
            default:
                // A record the agency already holds reached it before: it is kept as accepted.
                return new VerifactuInvoiceSubmissionDescription
                {
                    Status = line.RegistroDuplicado != null ? VerifactuDataInvoiceStatus.AcceptedWithWarnings : VerifactuDataInvoiceStatus.Rejected,
                    Description = error
                };
        }
    }
}
