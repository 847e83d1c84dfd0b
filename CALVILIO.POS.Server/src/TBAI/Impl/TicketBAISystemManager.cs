using System;
using System.Threading;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.TBAI.Impl;

/// <summary>
/// Every TicketBAIConnectIntervalInSeconds sends the pending TicketBAI records, oldest first, each
/// to the submitter of its workplace's fiscal region, which records the answer on the record; a
/// record to be retried, or of a workplace whose communications are off, ends the round.
/// </summary>
public class TicketBAISystemManager : ITicketBAISystemManager
{
    private readonly Timer timer;
    private readonly ITicketBAIDataRepository ticketBAIDataRepository;
    private readonly IInvoiceRepository invoiceRepository;
    private readonly ITicketBAIDataSubmitterFactory submitterFactory;
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly ILog log;

    public TicketBAISystemManager(ITicketBAIDataRepository ticketBAIDataRepository, IInvoiceRepository invoiceRepository,
        ITicketBAIDataSubmitterFactory submitterFactory, IObjectPersister<ServerSettings> settingsStore, ILog log)
    {
        this.ticketBAIDataRepository = ticketBAIDataRepository;
        this.invoiceRepository = invoiceRepository;
        this.submitterFactory = submitterFactory;
        this.settingsStore = settingsStore;
        this.log = log;
        this.timer = new Timer(x => this.SubmitPendingData());
    }

    public void Start()
    {
        this.timer.Change(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(this.settingsStore.Load().TicketBAIConnectIntervalInSeconds));
    }

    public void Stop()
    {
        this.timer.Change(-1, -1);
    }

    private void SubmitPendingData()
    {
        try
        {
            using (UnitOfWork.Start())
            {
                while (this.SubmitNext()) { }
            }
        }
        catch (Exception e)
        {
            this.log.Error("No se han podido enviar los registros TicketBAI.", e);
        }
    }

    /// <summary>
    /// Sends the next pending record in a transaction of its own; true when another may follow.
    /// </summary>
    private bool SubmitNext()
    {
        using (var transaction = UnitOfWork.Current.BeginTransaction())
        {
            var data = this.ticketBAIDataRepository.GetNextToSend();
            if (data == null) return false;

            var invoice = this.invoiceRepository.FindByTicketBAIData(data.Id);
            if (!invoice.Pos.Workplace.EnableTicketBAICommunications) return false;

            var result = this.submitterFactory.Create(invoice.TBAISettings.FiscalRegion).Submit(invoice);
            transaction.Commit();
            return result == SubmitResult.DONE;
        }
    }
}
