using System;
using System.Linq;
using System.Threading;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl;

/// <summary>
/// Every minute accepts the served lines that have been served longer than the acceptance time
/// set on the kitchen displays; displays with 0 minutes do not accept automatically.
/// </summary>
public class AcceptServedPreparationManager : IAcceptServedPreparationManager
{
    private readonly Timer timer;
    private readonly IPreparationDAO preparationDAO;
    private readonly IKitchenDisplayRepository displayRepository;
    private readonly ILog log;

    public AcceptServedPreparationManager(IPreparationDAO preparationDAO, IKitchenDisplayRepository displayRepository, ILog log)
    {
        this.preparationDAO = preparationDAO;
        this.displayRepository = displayRepository;
        this.log = log;
        this.timer = new Timer(x => this.AcceptServedPreparations());
    }

    public void Start()
    {
        this.timer.Change(TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(1));
    }

    public void Stop()
    {
        this.timer.Change(-1, -1);
    }

    private void AcceptServedPreparations()
    {
        try
        {
            using (UnitOfWork.Start())
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                // One time applies to every line, so the longest display time is used and no line
                // is accepted before any display showing it would accept it.
                var minutes = this.displayRepository.FindAll().Where(x => !x.IsDeleted).Select(x => x.AcceptServedPreparationTimeInMinutes).DefaultIfEmpty(0).Max();
                var ticketIds = minutes > 0 ? this.preparationDAO.GetTicketIdsWithNonAcceptedServedLines() : new int[0];
                if (ticketIds.Length == 0) return;

                this.log.DebugFormat("Aceptando preparaciones servidas hace más de {0} minutos", minutes);
                this.preparationDAO.AcceptServedLines(ticketIds, minutes);
                transaction.Commit();
            }
        }
        catch (Exception e)
        {
            this.log.Error("No se han podido aceptar las preparaciones servidas.", e);
        }
    }
}
