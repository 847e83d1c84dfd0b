/*
 * Automatically closes the open POS sessions once a workplace's configured auto-close time has
 * passed after its current system day opened. The constructor creates a disabled timer. Start
 * makes it call CloseDayIfNeeded after one second and then every 60 seconds, and Stop disables it
 * again. Each check walks all workplaces in one unit of work and transaction. When any workplace
 * is due it closes the POS sessions and afterwards wakes the MyAgora manager. Consecutive failures
 * are counted, and the eleventh in a row marks the server as stopped and rethrows.
 */
using System;
using System.Linq;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class SystemDayManager : ISystemDayManager
    {
        private readonly Timer timer;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly ISystemCloseOutRepository closeOutRepository;
        private readonly ILog log;
        private readonly IForzeCloseDayService forzeCloseService;
        private readonly IMyAgoraManager myAgoraManager;
        private readonly IServerState serverState;
        /// <summary>
        /// Counts consecutive failed checks. It is reset to zero after each successful check.
        /// </summary>
        private int failureCount;
        private const int MAX_FAILURES = 10;

        public SystemDayManager(IWorkplaceRepository workplaceRepository, ISystemCloseOutRepository closeOutRepository, ILog log, IForzeCloseDayService forzeCloseService, IMyAgoraManager myAgoraManager, IServerState serverState)
        {
            this.workplaceRepository = workplaceRepository;
            this.myAgoraManager = myAgoraManager;
            this.serverState = serverState;
            this.forzeCloseService = forzeCloseService;
            this.log = log;
            this.closeOutRepository = closeOutRepository;
            // A Timer built with only a callback has no due time, so it stays idle until Start.
            this.timer = new Timer(x => this.CloseDayIfNeeded());
        }

        public void Start()
        {
            this.timer.Change(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(60));
        }

        public void Stop()
        {
            // Using -1 for both values disables the timer. A callback that is already running
            // still finishes.
            this.timer.Change(-1, -1);
        }

        public void CloseDayIfNeeded()
        {
            bool mustCloseDay;

            try
            {
                this.log.Debug("Comprobando si hay que cerrar sistema automáticamente...");
                
                mustCloseDay = false;

                using (UnitOfWork.Start())
                {
                    using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
                    {
                        this.workplaceRepository
                            .FindAll()
                            .ToList()
                            .ForEach(workplace =>
                                {
                                    SystemCloseOut currentSystemCloseOut = this.closeOutRepository.GetCurrentBy(workplace);

                                    var currentSystemDay = currentSystemCloseOut == null
                                                                ? (DateTime?)null
                                                                : currentSystemCloseOut.OpenDate;

                                    bool result = MustCloseDay(currentSystemDay, workplace.AutoCloseTime);

                                    if (result)
                                    {
                                        // CloseAllOpenPos is not scoped to this workplace. If two
                                        // workplaces are due in the same check, the close runs
                                        // twice.
                                        this.CloseDay();
                                    }
                                    // The flag records whether at least one workplace was due,
                                    // which decides whether MyAgora is woken after the commit.
                                    mustCloseDay |= result;
                                });

                        transaction.Commit();
                    }
                }

                if (mustCloseDay)
                {
                    this.myAgoraManager.Awake();
                }

                // This line is reached only when the whole check succeeds, so the count measures
                // consecutive failures.
                this.failureCount = 0;

                this.log.Debug("Sistema cerrado automáticamente: {0}".F(mustCloseDay));
            }
            catch (Exception exception)
            {
                // The pre-increment means failures 1 to 10 are only logged as errors, and failure
                // 11 stops the server.
                if (++this.failureCount > MAX_FAILURES)
                {
					string message = "El servidor se detendrá por motivos de seguridad porque no se ha podido aplicar la programación de cierres de caja después de {0} intentos.".F(this.failureCount);
	                this.serverState.SetMessage(message);
                    this.serverState.Stopped();
                    this.log.Fatal(message,exception);
                    
                    // The exception is rethrown to the caller. When the timer is the caller, it
                    // escapes the callback unhandled.
                    throw;
                }
                
                this.log.Error("No se ha podido aplicar la programación de cierres. Número de Fallos: {0}".F(this.failureCount), exception);
            }
        }

        /// <summary>
        /// Returns false when there is no open day or no auto-close time. An open time after the
        /// close time moves the deadline to the next day. For example, opened at 23:00 with a close
        /// time of 05:00 fires at 05:00 the next day. Opened at 03:00, it fires at 05:00 the same
        /// day. Opened exactly at 05:00, it is already due.
        /// </summary>
        public static bool MustCloseDay(DateTime? openDate, TimeSpan? autoCloseTime)
        {
            if ((!openDate.HasValue) || (!autoCloseTime.HasValue))
            {
                return false;
            }

            DateTime now = SystemTime.Now();
            DateTime dateTime = openDate.Value.Date;

            if (openDate.Value.TimeOfDay > autoCloseTime)
            {
                dateTime = openDate.Value.Date.AddDays(1);
            }

            DateTime fireOut = dateTime.Add(autoCloseTime.Value);

            return now >= fireOut;
        }

        protected virtual void CloseDay()
        {
            this.forzeCloseService.CloseAllOpenPos();
            this.log.Warn("Realizado cierre automático de sistema");
        }
        
    }
}
