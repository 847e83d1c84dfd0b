/*
 * Closes the business day of the POS that sent the request. Inside one transaction it loads the
 * POS and user, and refuses to close when no day is open or training data was recorded since the
 * day opened. It builds the final balance report from the client's balances, renders its print
 * preview and passes both to pos.CloseDay. Day-closed events are audited through callbacks
 * registered at the start, one for the POS close-out and one for the system-wide close. After
 * commit it wakes the MyAgora manager and returns an empty response.
 */
using System.Linq;

using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;

using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Bus.Security.DTOs;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.BusinessDay
{

    public class CloseBusinessDayHandler : AbstractMessageHandler<CloseBusinessDayRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IMapper<PaymentMethodBalanceDTO, PaymentMethodBalance> balanceMapper;
        private readonly IUserRepository userRepository;
        private readonly IBalanceReportGenerator balanceGenerator;
        private readonly IAccountingReportPrintingService reportPrintingService;
        private readonly ITrainingSessionDAO trainingDAO;
        private readonly IMyAgoraManager myAgoraManager;






        public CloseBusinessDayHandler(
           IPosRepository posRepository,
            IAuditEventDAO auditory,
            IUserRepository userRepository,
            IBalanceReportGenerator balanceGenerator,
            IAccountingReportPrintingService reportPrintingService,
            IMyAgoraManager myAgoraManager,
            IMapper<PaymentMethodBalanceDTO,
            PaymentMethodBalance> balanceMapper,
            ITrainingSessionDAO trainingDAO)
        {
            this.posRepository = posRepository;
            this.auditory = auditory;
            this.userRepository = userRepository;
            this.balanceGenerator = balanceGenerator;
            this.reportPrintingService = reportPrintingService;
            this.myAgoraManager = myAgoraManager;
            this.balanceMapper = balanceMapper;
            this.trainingDAO = trainingDAO;
        }






        public override AbstractMessage Handle(CloseBusinessDayRequest request)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {

                // Callbacks are registered before pos.CloseDay so they are in place when the close
                // raises these events; each audit entry is tied to this request as its message.
                On<SystemDayClosedEvent>(e => AuditSystemClosedEvent(e, request));
                On<DayClosedEvent>(e => AuditPosCloseOutEvent(e, request));

                PosBase pos = posRepository.FindById(request.Sender.PosId.Value);
                // Guarantees OpenDate has a value; the training check and pos.OpenDate.Value below
                // rely on it.
                Check.Require(pos.OpenDate.HasValue, "No se puede cerrar jornada en un TPV que no ha iniciado jornada");
                User user = userRepository.FindById(request.Sender.UserId.Value);


                PaymentMethodBalance[] balances = request.Balances.Select(balanceMapper.Map).ToArray();

               
                // The window checked runs from the day's open date to the current time truncated
                // to seconds. Any training activity in it aborts the close with a localized
                // DomainException before CloseDay runs or the transaction commits.
                if (trainingDAO.IsThereTrainingActivity(pos, pos.OpenDate.Value, CALVILIO.Common.System.SystemTime.NowTruncToSeconds()))
                {
                    throw new DomainException(Res.Msg.MSG_CANNOT_CLOSE_BUSINESS_DAY_BECAUSE_THERE_IS_TRAINING_DATA.Localize());
                }

                // The final report is built from the mapped balances; its verification code and
                // its printed preview are both handed to the close through CloseDayParams.
                BalanceReport balanceReport = balanceGenerator.GenerateFinal(pos, user, balances);

                string reportPreview = reportPrintingService.GetTotalBalancePrintPreview(balanceReport);

                // The request's incident is attached through WithIncident; AuditPosCloseOutEvent
                // later picks the incident or the normal audit entry from the close-out's
                // HasIncident.
                pos.CloseDay(
                    new CloseDayParams(
                        user,
                        balances,
                        balanceReport.VerificationCode,
                        reportPreview).WithIncident(request.Incident));

                tx.Commit();
            }

            // Runs after the using block, so the MyAgora manager is only woken once the close has
            // been committed and no exception was thrown.
            myAgoraManager.Awake();
            return new CloseBusinessDayResponse();
        }


        /// <summary>
        /// Through CloseOut.Apply, a close-out with an incident is logged as
        /// POS_CloseDayWithIncident and any other as POS_CloseDay. Both carry the POS, business
        /// day, final cash amount and the close-out details.
        /// </summary>
        private void AuditPosCloseOutEvent(DayClosedEvent @event, AbstractMessage message)
        {
            @event.CloseOut
                .Apply(closeOut =>
                    {
                        if (closeOut.HasIncident)
                        {
                            auditory.Register(
                                Audit.Event(AuditEventType.POS_CloseDayWithIncident, message)
                                        .Text(Res.Msg.MSG_BUSINESS_DAY_WITH_INCIDENT_CLOSED, Audit.String(closeOut.Pos), closeOut.BusinessDay, closeOut.CashActualEndAmount)
                                        .Details(Audit.Details(closeOut)));
                        }
                        else
                        {
                            auditory.Register(
                                   Audit.Event(AuditEventType.POS_CloseDay, message)
                                           .Text(Res.Msg.MSG_BUSINESS_DAY_CLOSED, Audit.String(closeOut.Pos), closeOut.BusinessDay, closeOut.CashActualEndAmount)
                                           .Details(Audit.Details(closeOut)));
                        }
                    });
        }

        /// <summary>
        /// Logs the system-wide close with its close-out number and business day, and stores the
        /// close-out's Preview text as the audit details.
        /// </summary>
        private void AuditSystemClosedEvent(SystemDayClosedEvent @event, AbstractMessage message)
        {
            auditory.Register(
                Audit.Event(AuditEventType.System_CloseDay, message)
                     .Text(Res.Msg.MSG_SYSTEM_DAY_CLOSED, @event.CloseOut.Number, @event.CloseOut.BusinessDay)
                     .Details(@event.CloseOut.Preview));
        }


    }
}
