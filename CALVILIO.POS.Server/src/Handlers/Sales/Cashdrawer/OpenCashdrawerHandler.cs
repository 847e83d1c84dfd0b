/*
 * Opens the cash drawer attached to the sender's point of sale and records an audit event for the
 * opening. The POS is looked up by the sender's PosId, the cashdrawer service is pointed at that
 * POS's cashdrawer printer, and an empty response confirms the request.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Infrastructure;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class OpenCashdrawerHandler : AutoCommitMessageHandler<OpenCashdrawerRequest>
    {
        private readonly ICashdrawerService cashdrawer;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public OpenCashdrawerHandler(ICashdrawerService cashdrawer, IPosRepository posRepository, IAuditEventDAO auditory)
        {
            this.cashdrawer = cashdrawer;
            this.auditory = auditory;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(OpenCashdrawerRequest request)
        {
            var pos = posRepository.FindById(request.Sender.PosId.Value);

            this.cashdrawer.Open(pos.CashdrawerPrinter);

            // The audit entry is written only after Open returns, so a failure while opening the
            // drawer leaves no audit record of an opening.
            auditory.Register(Audit.Event(AuditEventType.POS_OpenCashdrawer, request)
                                    .Text(Res.Msg.MSG_CASH_DRAWER_OPENED, Audit.String(pos)));

            return new OpenCashdrawerResponse();
        }
    }
}
