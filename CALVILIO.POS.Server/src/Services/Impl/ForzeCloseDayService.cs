/*
 * Force-closes the business day on point-of-sale terminals without a cash count, either for given
 * terminal ids on behalf of a user or for every open master terminal as the first admin user. For
 * each terminal it closes the training session and takes every payment method's expected end
 * amount as the counted one. It then builds the final balance report and its print preview and
 * closes the day marked as forced. While each terminal closes, a domain-event handler writes a
 * forced-close audit entry tagged with the caller's sender data or with sender data built for the
 * automatic close.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    #region Namespace declaration

    using CALVILIO.POS.Bus.Common.DTOs;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Accounting;
    using CALVILIO.POS.Domain.Events;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Infrastructure.System;
    using CALVILIO.POS.Licensing;
    using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
    using CALVILIO.POS.Server.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    public class ForzeCloseDayService : IForzeCloseDayService
    {
        #region Private fields

        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;
        private readonly IBalanceReportGenerator balanceGenerator;
        private readonly IAccountingReportPrintingService reportPrintingService;
        private readonly IAuditEventDAO auditory;
        private readonly ISystemEnvironment environment;
        private readonly IMachineIdGenerator machineIdGenerator;
        private readonly ITrainingSessionService trainingService;
        private readonly IBalanceReportDAO balanceDAO;

        #endregion

        #region Constructor

        public ForzeCloseDayService(
            IUserRepository userRepository, 
            IPosRepository posRepository,
            IBalanceReportGenerator balanceGenerator, 
            IAccountingReportPrintingService reportPrintingService,
            IAuditEventDAO auditory, 
            ISystemEnvironment environment,
            IMachineIdGenerator machineIdGenerator,
            ITrainingSessionService trainingService,
            IBalanceReportDAO balanceDAO)
        {
            this.userRepository = userRepository;
            this.machineIdGenerator = machineIdGenerator;
            this.trainingService = trainingService;
            this.balanceDAO = balanceDAO;
            this.environment = environment;
            this.auditory = auditory;
            this.reportPrintingService = reportPrintingService;
            this.balanceGenerator = balanceGenerator;
            this.posRepository = posRepository;
        }

        #endregion

        #region Public methods

        public void CloseDay(int userId, IEnumerable<int> posIds, SenderDTO sender)
        {
            // Deferred: each repository lookup runs only when the loop below reaches its id,
            // interleaved with closing the earlier terminals.
            var allPos = posIds.Select(id => this.posRepository.FindById(id));
            var user = this.userRepository.FindById(userId);
            this.CloseDay(user, allPos, sender);
        }

        public void CloseAllOpenPos()
        {
            // Slave terminals are skipped. The query is deferred, so Any, the First calls in the
            // sender and the closing loop each run the filters again over the loaded list.
            var allPos = posRepository.FindAll().Where(x => x.IsDayOpened).Where(x => !x.IsSlave);
            if (!allPos.Any())
            {
                return;
            }
            // First throws when no user has an admin profile.
            var admin = userRepository.FindAll().First(x => x.Profile.IsAdmin);
            var sender = GetSenderForAutoClose(admin, allPos);

            CloseDay(admin, allPos, sender);
        }

        private void CloseDay(User user, IEnumerable<PosBase> allPos, SenderDTO sender)
        {
            // An exception on one terminal stops the loop, and the terminals handled before it
            // stay closed.
            foreach (var pos in allPos)
            {
                // Registered per terminal and disposed in the finally, so the audit handler only
                // sees day-closed events raised while this terminal closes.
                var dayClosedLogger = DomainEvents.Register<DayClosedEvent>(@event => AuditOnDayClosedEvent(@event, sender));
                try
                {
                    // Checked again here because the day may have been closed by another user
                    // since the terminal was loaded.
                    if (!pos.IsDayOpened)
                    {
                        throw new DomainException(
                            Localize.Text(Res.Msg.MSG_POS_HAS_BEEN_CLOSED_BY_ANOTHER_USER, pos.Name));
                    }
                    Close(pos, user);
                }
                finally
                {
                    dayClosedLogger?.Dispose();
                }
            }
        }
        #endregion

        #region Private methods

        private void Close(PosBase pos, User user)
        {
            // The training session is closed before the balances are read.
            trainingService.CloseSession(pos, true);
            var allPaymentMethodsBalance = this.balanceDAO.GetCurrentBalances(pos).ToArray();
            foreach (var paymentMethod in allPaymentMethodsBalance)
            {
                // The counted amount is set equal to the expected one, so the forced close records
                // no difference; for example, expected cash of 120.50 is recorded as counted
                // 120.50.
                paymentMethod.ActualEndAmount = paymentMethod.ExpectedEndAmount;
            }
            // The report's verification code and print preview go into the close parameters, and
            // Forced marks the close as forced.
            var report = this.balanceGenerator.GenerateFinal(pos, user, allPaymentMethodsBalance);
            string totalBalancPrintPreview = reportPrintingService.GetTotalBalancePrintPreview(report);
            pos.CloseDay(new CloseDayParams(user, allPaymentMethodsBalance, report.VerificationCode,
                    totalBalancPrintPreview).Forced());
        }

        private SenderDTO GetSenderForAutoClose(User adminUser, IEnumerable<PosBase> allPos)
        {
            // Describes this server machine as a POS sender. The first open terminal gives the pos
            // id and name, and the admin user gives the user data and language.
            return new SenderDTO
            {
                MachineType = CALVILIO.POS.Bus.Common.DTOs.MachineType.POS,
                UserId = adminUser.Id,
                UserName = adminUser.Name,
                PosId = allPos.First().Id,
                PosName = allPos.First().Name,
                ApplicationName = environment.ApplicationName,
                MachineId = this.machineIdGenerator.Generate(),
                MachineName = environment.MachineName,
                ApplicationVersion = environment.ApplicationVersion,
                LanguageCode  = adminUser.LanguageCode,
            };
        }

        private void AuditOnDayClosedEvent(DayClosedEvent @event, SenderDTO sender)
        {
            // Writes one audit entry for the close-out carried by the event, with the terminal and
            // business day in its text and the close-out as details.
            @event.CloseOut.Apply(closeOut =>
            {
                auditory.Register(Audit.Event(AuditEventType.POS_CloseDayForzed, sender)
                    .Text(Res.Msg.MSG_FORZED_CLOSE, Audit.String(closeOut.Pos), closeOut.BusinessDay)
                    .Details(Audit.Details(closeOut)));
            });
        }

        #endregion
    }
}
