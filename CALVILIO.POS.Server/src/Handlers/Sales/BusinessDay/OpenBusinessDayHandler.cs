/*
 * Opens the business day on the requesting POS. In one transaction it checks that the workplace's
 * system business day is still the one the client expected. It then calls pos.OpenDay with the
 * user, chosen day and initial amount, and records an audit entry. A callback on
 * SystemDayOpenedEvent audits a new system day and, under a demo license, blocks it past a fixed
 * close-out count.
 */
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;

using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Common.Licensing;

namespace CALVILIO.POS.Server.Handlers.Sales.BusinessDay
{

    public class OpenBusinessDayHandler: AbstractMessageHandler<OpenBusinessDayRequest>
    {

        /// <summary>
        /// Demo limit on system close-out numbers: close-out 45 still opens, while 46 or higher
        /// makes ValidateSystemDayOpened throw.
        /// </summary>
        private const int MAX_SYSTEM_CLOSEOUTS_IN_DEMO = 45;


        private readonly IAuditEventDAO auditory;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly LicenseContainer licenseContainer;
        private readonly ISystemCloseOutRepository systemCloseOutRepository;
        private readonly IWorkplaceRepository workplaceRepository;


        public OpenBusinessDayHandler(
            IAuditEventDAO auditory,
            IPosRepository posRepository,
            IUserRepository userRepository,
            LicenseContainer licenseContainer,
            ISystemCloseOutRepository systemCloseOutRepository,
            IWorkplaceRepository workplaceRepository)
        {
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.licenseContainer = licenseContainer;
            this.systemCloseOutRepository = systemCloseOutRepository;
            this.workplaceRepository = workplaceRepository;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(OpenBusinessDayRequest message)
        {
            // Registered before the transaction begins, so the callback is in place before
            // pos.OpenDay runs.
            On<SystemDayOpenedEvent>(e => ValidateSystemDayOpened(e, message));

            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                PosBase pos = posRepository.FindById(message.Sender.PosId.Value);
                User user = userRepository.FindById(message.Sender.UserId.Value);
                // Runs before OpenDay so a stale view of the system day is rejected before
                // anything is changed or audited.
                AssertSystemBusinessDayHasNotChanged(message);

                pos.OpenDay(
                    user,
                    message.BusinessDay,
                    message.InitialAmount);

                auditory.Register(
                    Audit.Event(AuditEventType.POS_OpenDay, message)
                        .Text(Res.Msg.MSG_BUSINESS_DAY_OPENED, Audit.String(pos), message.BusinessDay, message.InitialAmount));

                tx.Commit();

                return new OpenBusinessDayResponse();
            }
        }

        /// <summary>
        /// No current system close-out gives an empty actual value, and no expected day in the
        /// request gives an empty expected one. The two Maybe values are compared with !=, and when
        /// they differ the open is refused with a localized DomainException.
        /// </summary>
        private void AssertSystemBusinessDayHasNotChanged(OpenBusinessDayRequest message)
        {
            Workplace workplace = workplaceRepository.Get();
            Maybe<System.DateTime> actualBusinessDay = systemCloseOutRepository
                .GetCurrentBy(workplace)
                .ToMaybe()
                .Convert(x => x.BusinessDay);

            var expectedBusinessDay = message.ExpectedSystemBusinessDay.ToMaybe().Convert(x => x.Value);

            if (actualBusinessDay != expectedBusinessDay)
            {
                throw new DomainException(Res.Msg.MSG_SYSTEM_BUSINESS_DAY_CHANGED.Localize());
            }
        }


        private void ValidateSystemDayOpened(SystemDayOpenedEvent @event, AbstractMessage message)
        {
            // A LicenseException with AbortOperation stops the open; it is thrown before the
            // System_OpenDay audit entry is registered, so a blocked system day is not logged as
            // opened.
            if (licenseContainer.LicenseType == LicenseType.Demo && @event.CloseOut.Number > MAX_SYSTEM_CLOSEOUTS_IN_DEMO)
            {
                throw new LicenseException(Res.Msg.MSG_CANNOT_OPEN_DAY_ON_DEMO_EXPIRED.Localize(), LicenseErrorType.AbortOperation);
            }
            auditory.Register(
                  Audit.Event(AuditEventType.System_OpenDay, message)
                      .Text(Res.Msg.MSG_SYSTEM_OPEN_DATE, @event.CloseOut.Number, @event.CloseOut.BusinessDay));
        }
    }
}
