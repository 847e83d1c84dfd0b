/*
 * Periodically sends pending Verifactu records to the submission service and records the outcome
 * for each one. The timer starts out stopped, Start arms it and Stop disarms it. Each tick runs
 * SubmitPendingData, which does nothing until the wait the service last asked for has passed. It
 * then opens one unit of work and transaction, visits every workplace with Verifactu enabled and
 * SIF settings, submits the invoices for up to one batch of records, and marks each record
 * accepted, rejected or failed before registering it for upload. Commit comes only after every
 * workplace is handled, so an exception leaves nothing committed and is only logged.
 */
using System;
using System.Linq;
using System.Threading;
using Castle.MicroKernel;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Hub;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Verifactu.Impl;

/// <summary>
/// Every minute sends the pending Verifactu records of each workplace with Verifactu enabled, one
/// batch per submission, and waits the time the service asks before the next one.
/// </summary>
public class VerifactuSystemManager : IVerifactuSystemManager
{
    /// <summary>
    /// Most records fetched for one workplace per tick; any left over wait for later ticks.
    /// </summary>
    private const int BATCH_SIZE = 1000;

    private readonly Timer timer;
    private readonly IWorkplaceRepository workplaceRepository;
    private readonly IVerifactuDataRepository verifactuDataRepository;
    private readonly IInvoiceRepository invoiceRepository;
    private readonly IUploadMessageRegistry uploadMessageRegistry;
    private readonly IKernel kernel;
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly ILog log;
    /// <summary>
    /// MinValue lets the first tick submit at once; after that it holds the time derived from the
    /// service's last WaitingTime.
    /// </summary>
    private DateTime nextSubmission = DateTime.MinValue;

    public VerifactuSystemManager(IWorkplaceRepository workplaceRepository, IVerifactuDataRepository verifactuDataRepository,
        IInvoiceRepository invoiceRepository, IUploadMessageRegistry uploadMessageRegistry, IKernel kernel, IObjectPersister<ServerSettings> settingsStore, ILog log)
    {
        this.workplaceRepository = workplaceRepository;
        this.verifactuDataRepository = verifactuDataRepository;
        this.invoiceRepository = invoiceRepository;
        this.uploadMessageRegistry = uploadMessageRegistry;
        this.kernel = kernel;
        this.settingsStore = settingsStore;
        this.log = log;
        this.timer = new Timer(x => this.SubmitPendingData());
    }

    public void Start()
    {
        // First tick after one second, then one every minute.
        this.timer.Change(TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(1));
    }

    public void Stop()
    {
        // -1 for both due time and period halts ticking without disposing the timer, so Start can
        // arm it again.
        this.timer.Change(-1, -1);
    }

    private void SubmitPendingData()
    {
        // Checked once per tick: a WaitingTime of 90 seconds makes the next minute's tick return
        // here and the one after it run.
        if (DateTime.Now < this.nextSubmission) return;
        try
        {
            using (UnitOfWork.Start())
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The records carry their workplace on a hub and its clients only, as VerifactuDataFactory writes them.
                var installation = this.settingsStore.Load().InstallationType;
                // Other installation types look records up by SIF settings alone, passing a null
                // workplace id.
                var perWorkplace = installation == InstallationType.Hub || installation == InstallationType.HubClient;
                foreach (var workplace in this.workplaceRepository.FindAll().Where(w => w.EnableVerifactu && w.SifSettings != null))
                {
                    var data = this.verifactuDataRepository.GetNextBatchToSend(workplace.SifSettings.Id, perWorkplace ? workplace.Id : (int?)null, BATCH_SIZE);
                    if (data.Length == 0) continue;

                    this.log.DebugFormat("Enviando {0} registros Verifactu de {1}", data.Length, workplace);
                    // The submitter is taken only when there is something to send.
                    var invoices = this.invoiceRepository.FindByVerifactuData(data.Select(d => d.Id).ToArray()).ToArray();
                    var result = this.kernel.Resolve<IVerifactuDataSubmitter>().Submit(invoices);
                    foreach (var entry in result.InvoiceSubmitStatuses)
                    {
                        var status = entry.Value.Status;
                        // Both accepted statuses store the batch Csv; any status other than these
                        // and Rejected counts as a failure.
                        if (status == VerifactuDataInvoiceStatus.Accepted || status == VerifactuDataInvoiceStatus.AcceptedWithWarnings)
                            entry.Key.VerifactuData.SubmissionAccepted(entry.Value.Description, result.Csv);
                        else if (status == VerifactuDataInvoiceStatus.Rejected)
                            entry.Key.VerifactuData.SubmissionRejected(entry.Value.Description);
                        else
                            entry.Key.VerifactuData.SubmissionFailed(entry.Value.Description);
                        this.uploadMessageRegistry.RegisterVerifactuDataUpdated(entry.Key);
                    }
                    // Each workplace with data overwrites this, so the last submission of the tick
                    // sets the wait; later workplaces in the same tick are still sent.
                    this.nextSubmission = DateTime.Now.AddSeconds(result.WaitingTime);
                }
                transaction.Commit();
            }
        }
        catch (Exception e)
        {
            this.log.Error("No se han podido enviar los registros Verifactu.", e);
        }
    }
}
