/*
 * Keeps one system-wide close-out per workplace in step with the day opening and closing of
 * individual POS terminals. On day opening, the workplace's current close-out is created if none
 * exists; later openings are only checked to use the same business day. On day closing, the system
 * close-out is finished once no non-slave POS that allows cash transactions remains open.
 * Finishing means building and storing the report, force-closing the remaining open POS, resetting
 * the preparation counter, resuming smart menu orders, optionally printing, and raising
 * SystemDayClosedEvent.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.EventListeners;
using System.Linq;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class SystemCloseOutListener : IDomainEventListener<DayOpenedEvent>, IDomainEventListener<DayClosedEvent>
    {
        private readonly ISystemCloseOutRepository systemCloseOutRepository;
        private readonly IPosRepository posRepository;
        private readonly IBalanceReportGenerator generator;
        private readonly IBalanceReportDAO balanceDAO;
        private readonly IAccountingReportPrintingService service;
        private readonly IPreparationCounterRepository preparationCounterRepository;
        private readonly ITrainingSessionService trainingService;
        private readonly ISmartMenuOrderSuspendService smartMenuOrderSuspendService;

        public SystemCloseOutListener(ISystemCloseOutRepository systemCloseOutRepository, IPosRepository posRepository, IBalanceReportGenerator generator, IAccountingReportPrintingService service,
            ITrainingSessionService trainingService, IPreparationCounterRepository preparationCounterRepository, ISmartMenuOrderSuspendService smartMenuOrderSuspendService,
            IBalanceReportDAO balanceDAO)
        {
            this.systemCloseOutRepository = systemCloseOutRepository;
            this.preparationCounterRepository = preparationCounterRepository;
            this.smartMenuOrderSuspendService = smartMenuOrderSuspendService;
            this.balanceDAO = balanceDAO;
            this.service = service;
            this.trainingService = trainingService;
            this.generator = generator;
            this.posRepository = posRepository;
        }

        public void Notify(DayOpenedEvent args)
        {
            SystemCloseOut currentCloseOut = systemCloseOutRepository.GetCurrentBy(args.Workplace);

            if (currentCloseOut == null)
            {
                // The workplace's LastSystemCloseOutNumber is incremented in place, and the new
                // value numbers the close-out. This increment happens before the permission check
                // on the next line.
                var closeOut = new SystemCloseOut(++args.Workplace.LastSystemCloseOutNumber, args.Workplace, args.BusinessDay, args.OpenerUser, args.OpenDate);
                EnsureUserCanSetThisBusinessDay(args.OpenerUser, args.BusinessDay);
                systemCloseOutRepository.Add(closeOut);
                DomainEvents.Raise(new SystemDayOpenedEvent(closeOut, args.Workplace));
            }
            else
            {
                // A later opening on the same business day joins the existing close-out and
                // changes nothing.
                if (currentCloseOut.BusinessDay != args.BusinessDay)
                {
                    throw new DomainException("El sistema ya se encuentra abierto para la fecha {0}".F(currentCloseOut.BusinessDay));
                }
            }
        }

        private void EnsureUserCanSetThisBusinessDay(User openerUser, DateTime businessDay)
        {
            // The comparison is exact equality, so the business day must carry the same time part
            // as SystemTime.Today() to count as today.
            bool closeDateIsDifferentThanTodayAndCantSet = SystemTime.Today() != businessDay;
            bool isPermittedToSet = openerUser.Profile.GetPermissions().Contains(Common.Security.Permission.Pos_OpenDayWithDifferentDate);
            if (closeDateIsDifferentThanTodayAndCantSet && !isPermittedToSet)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PERMISSION_IS_REQUIRED_TO_OPEN_DAY_WITH_PAST_OR_FUTURE_DATE));
            }
        }

        public void Notify(DayClosedEvent args)
        {
            // Slave POS are excluded from both the open-day check and the forced closing.
            PosBase[] allPos = posRepository.FindAll().Where(x => !x.IsSlave).ToArray();
            // While any cash-handling POS still has its day open, the system close-out stays open.
            // Only the last such POS to close triggers the work below.
            if (allPos.Any(x => x.AllowCashTransactions && x.IsDayOpened))
            {
                return;
            }

            args.CloseOut.Apply(closeOut =>
            {
                // A close coming from a POS without cash transactions never closes the system
                // close-out.
                if (!closeOut.Pos.AllowCashTransactions)
                {
                    return;
                }

                SystemCloseOut systemCloseOut = systemCloseOutRepository.GetCurrentBy(args.Workplace);
                systemCloseOut.Close(closeOut.CloserUser, closeOut.CloseDate);
                SystemCloseOutReport report = generator.GenerateSystem(systemCloseOut, closeOut.CloserUser);
                string previewText = service.GetSystemCloseOutPreview(report);
                // The report and its preview text are stored on the close-out, and the print
                // further down uses this stored preview.
                systemCloseOut.SetCloseDetails(previewText, report);

                // Because of the early return above, any POS still open at this point cannot allow
                // cash transactions.
                this.CloseAllPosWithoutCashTransactions(allPos, closeOut.CloserUser);
                this.preparationCounterRepository.Get().SetLastNumber(0);
                this.smartMenuOrderSuspendService.ResumeAll();

                if (closeOut.Pos.Workplace.PrintSystemCloseOut)
                {
                    // The preview goes to the printer configured in the closing POS's basic
                    // invoice options.
                    service.PrintPreview(closeOut.Pos.BasicInvoiceOptions.PrinterName, systemCloseOut.Preview);
                }

                DomainEvents.Raise(new SystemDayClosedEvent(args.Workplace, systemCloseOut));
            });
        }

        /// <summary>
        /// Closes each still-open POS without a cash count. Every balance's actual end amount is
        /// set to its expected amount, so the final report shows no difference. The report is
        /// generated against the POS's master.
        /// </summary>
        private void CloseAllPosWithoutCashTransactions(IEnumerable<PosBase> allPos, User user)
        {
            foreach (PosBase pos in allPos.Where(x => x.IsDayOpened))
            {
                this.trainingService.CloseSession(pos, true);
                PaymentMethodBalance[] balances = balanceDAO.GetCurrentBalances(pos).ToArray();
                foreach (PaymentMethodBalance balance in balances)
                {
                    balance.ActualEndAmount = balance.ExpectedEndAmount;
                }
                BalanceReport report = this.generator.GenerateFinal(pos.Master, user, balances);
                string previewText = this.service.GetTotalBalancePrintPreview(report);
                pos.CloseDay(new CloseDayParams(user, balances, report.VerificationCode, previewText));
            }
        }
    }
}
