/*
 * Automatically clocks out working periods that stay open too long. When the attendance module is
 * enabled, a timer fires every minute and loads every open period inside one transaction. Each
 * period is closed at the earlier of two limits: a workplace limit counted from the last system
 * close-out, and a user limit on hours worked in the business day. Every automatic clock-out is
 * recorded as an audit event whose sender is built from the period's user and POS. Stop suspends
 * the timer.
 */
using System;
using System.Linq;
using System.Threading;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using log4net;
using CALVILIO.Common.System;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Services.Impl
{
    public partial class ClockingSystemManager : IClockingSystemManager
    {
        /// <summary>
        /// The timer is created without a schedule, so it never fires until Start calls Change.
        /// </summary>
        private readonly Timer timer;

        private readonly IWorkplaceRepository workplaceRepository;
        private readonly ISystemCloseOutRepository closeOutRepository;
        private readonly IWorkingPeriodRepository workingPeriodRepository;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        private readonly IAuditEventDAO auditory;
        private readonly ISystemEnvironment systemEnvironment;
        private readonly IMachineIdGenerator machineIdGenerator;
        private readonly ILog log;

        public ClockingSystemManager(
            IWorkplaceRepository workplaceRepository, 
            ISystemCloseOutRepository closeOutRepository, 
            ILog log,
            IWorkingPeriodRepository workingPeriodRepository,
            IObjectPersister<ServerSettings> settingsStore,
            IAuditEventDAO auditory,
            ISystemEnvironment systemEnvironment,
            IMachineIdGenerator machineIdGenerator)
        {
            this.workplaceRepository = workplaceRepository;
            this.workingPeriodRepository = workingPeriodRepository;
            this.settingsStore = settingsStore;
            this.auditory = auditory;
            this.systemEnvironment = systemEnvironment;
            this.machineIdGenerator = machineIdGenerator;
            this.log = log;
			this.closeOutRepository = closeOutRepository;
			
			timer = new Timer(_ =>
            {
                DoClockingOutIfNeeded();
            });
        }

        public void Start()
        {
            if (!settingsStore.Load().EnableAttendanceModule)
            {
                return;
            }

            // The first tick comes after one second, and later ticks come every 60 seconds.
            timer.Change(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(60));
        }

        public void Stop()
        {
            // This suspends further ticks, while a tick already running finishes.
            timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        #region *** Fichar automático fuera de caja ***

        /// <summary>
        /// Runs on the timer: closes the opened periods that went past the workplace's or the
        /// user's limit. A failure is logged and the next tick tries again.
        /// </summary>
        private void DoClockingOutIfNeeded()
        {
            try
            {
                using (UnitOfWork.Start())
                using (var tx = UnitOfWork.Current.BeginTransaction())
                {
                    // Open periods are fetched for every workplace, but only the single last
                    // close-out is passed on. The workplace limit therefore comes from that
                    // close-out's workplace for every period.
                    var openedPeriods = workingPeriodRepository.GetOpened(workplaceRepository.FindAll().ToArray());
                    CloseOpenedPeriods(openedPeriods, closeOutRepository.GetLast(),
                        (user, workplace, businessDay) => workingPeriodRepository.GetForUserByBusinessDay(user, workplace, businessDay).Where(x => x.Completed).ToArray());
                    // The commit persists the periods changed by ClockOut.
                    tx.Commit();
                }
            }
            catch (Exception e)
            {
                log.Error("No se ha podido cerrar los fichajes abiertos", e);
            }
        }

        /// <summary>
        /// The completed-period lookup is passed in as a delegate, so this method needs no
        /// repository of its own.
        /// </summary>
        public void CloseOpenedPeriods(WorkingPeriod[] openedPeriods, SystemCloseOut lastCloseOut, Func<User, Workplace, DateTime, WorkingPeriod[]> getWorkingPeriods)
        {
            // The periods must all be open, otherwise Check.Require fails before any period is
            // touched.
            Check.Require(openedPeriods.All(x => !x.Completed), "Lo fichajes no deben estar completados");
            
            openedPeriods.Each((openedPeriod) =>
            {
                // A missing limit becomes DateTime.MaxValue, so the comparisons below treat it as
                // no limit.
                DateTime workplaceClockOutDate = GetWorkplaceClockOutDate(lastCloseOut) ?? DateTime.MaxValue;
                DateTime userClockOutDate = GetUserClockOutDate(openedPeriod, getWorkingPeriods) ?? DateTime.MaxValue;

                var clockOutDate = userClockOutDate;
                // The workplace limit applies only when it falls after the clock-in. With a limit
                // of 14:00 and a user limit of 16:00, a period started at 08:00 closes at 14:00. A
                // period started at 15:00 ignores the workplace limit and closes at 16:00.
                if (workplaceClockOutDate > openedPeriod.In.When)
                {
                    clockOutDate = (userClockOutDate <= workplaceClockOutDate) ? userClockOutDate : workplaceClockOutDate;
                }

                // When neither limit applies, the period stays open.
                if (clockOutDate != DateTime.MaxValue)
                {
                    // The period is clocked out on the same POS where it was clocked in.
                    openedPeriod.ClockOut(openedPeriod.In.Pos, clockOutDate);
                    RegisterCloseOut(openedPeriod, clockOutDate);
                }
            });
        }

        protected virtual void RegisterCloseOut(WorkingPeriod openedPeriod, DateTime closeOutDate)
        {
            // No request drives the timer, so the audit sender is built from the period itself and
            // uses the default language.
            var sender = new SenderDTO()
            {
                UserId = openedPeriod.User.Id,
                UserName = openedPeriod.User.Name,
                PosId = openedPeriod.In.Pos.Id,
                PosName = openedPeriod.In.Pos.Name,
                ApplicationName = systemEnvironment.ApplicationName,
                MachineId = machineIdGenerator.Generate(),
                MachineName = systemEnvironment.MachineName,
                ApplicationVersion = systemEnvironment.ApplicationVersion,
                LanguageCode = Language.DEFAULT.Code
            };            
            auditory.Register(Audit.Event(AuditEventType.Clocking_RegisterOut, sender)
                .Text(Res.Msg.MSG_USER_AUTO_CLOCKED_OUT, openedPeriod.User.Name, closeOutDate));
        }

        private static DateTime? GetWorkplaceClockOutDate(SystemCloseOut lastCloseOut)
        {
            if (lastCloseOut == null)
            {
                return null;
            }

            var workplace = lastCloseOut.Workplace;
            // There is no workplace limit without a configured maximum or a dated close-out.
            if (!workplace.AutoClockOutMaxHours.HasValue || !lastCloseOut.CloseDate.HasValue)
            {
                return null;
            }

            // Horas transcurridas desde el último cierre
            var now = SystemTime.NowTruncToSeconds();
            // Take a close-out at 22:00 with a maximum of 10 hours. At 09:00 the next day 11 hours
            // have passed, so the method returns 08:00, a clock-out dated in the past. At 07:00
            // only 9 hours have passed, so it returns null.
            var hoursSinceLastCierre = (now - lastCloseOut.CloseDate.Value).TotalHours;
            var autoClockOutMaxHours = workplace.AutoClockOutMaxHours.Value.TotalHours;

            // Si no se supera el tiempo máximo de fichaje para el TPV
            if (autoClockOutMaxHours > hoursSinceLastCierre)
            {
                return null;
            }
            
            return lastCloseOut.CloseDate.Value.AddHours(autoClockOutMaxHours);
        }

        private static DateTime? GetUserClockOutDate(WorkingPeriod openedPeriod, Func<User, Workplace, DateTime, WorkingPeriod[]> getWorkingPeriods)
        {
            if (!openedPeriod.User.AutoClockOutMaxWorkedHours.HasValue)
            {
                return null;
            }

            // Hours from completed periods of the same business day are added to the hours since
            // this clock-in.
            var previousWorkedHours = GetPreviousWorkedHours(openedPeriod, getWorkingPeriods);
            var currentWorkedHours = GetCurrentWorkedHours(openedPeriod);
            var totalWorkedHours = previousWorkedHours + currentWorkedHours;
            var maxWorkedHours = GetMaxWorkedHours(openedPeriod);

            if (maxWorkedHours > totalWorkedHours)
            {
                return null;
            }
            
            // With a maximum of 8 hours, 5 previous hours and a clock-in at 14:00, the period
            // closes at 17:00 once that time is reached. With 9 previous hours, Math.Max clamps
            // the result to 0, so the clock-out equals the clock-in.
            return openedPeriod.In.When.AddHours(Math.Max(maxWorkedHours - previousWorkedHours, 0));
        }

        private static double GetCurrentWorkedHours(WorkingPeriod period)
        {
            var now = SystemTime.NowTruncToSeconds();
            return (now - period.In.When).TotalHours;
        }

        private static double GetPreviousWorkedHours(WorkingPeriod period, Func<User, Workplace, DateTime, WorkingPeriod[]> getWorkingPeriods)
        {
            var user = period.User;
            var workplace = period.Workplace;
            var businessDay = period.BusinessDay;

            var periods = getWorkingPeriods(user, workplace, businessDay);

            // WorkedHours.Value is read for every period, so the lookup must return periods that
            // have WorkedHours set. DoClockingOutIfNeeded passes only completed periods.
            return periods.Sum(x => (double)x.WorkedHours.Value);
        }

        private static double GetMaxWorkedHours(WorkingPeriod period)
        {
            if (!period.User.AutoClockOutMaxWorkedHours.HasValue)
            {
                return 0;
            }

            return period.User.AutoClockOutMaxWorkedHours.Value.TotalHours;
        }

        #endregion

        private void LogClockedOut(WorkingPeriod x)
        {
            log.DebugFormat("Cerrado fichaje de '{0}' a las {1}", x.User.Name, 
                x.Out.Convert(c => c.When.ToString("dd/MM/yy HH:mm")).GetValueOrCreateWith(() => ""));
        }
    }
}
