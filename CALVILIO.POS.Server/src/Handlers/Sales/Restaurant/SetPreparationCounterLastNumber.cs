/*
 * Sets the last number of the preparation counter to the requested value and records an audit
 * event for the reset.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class SetPreparationCounterLastNumber : AutoCommitMessageHandler<SetPreparationCounterLastNumberRequest>
    {
        private readonly IPreparationCounterRepository repository;
        private readonly IAuditEventDAO audit;

        public SetPreparationCounterLastNumber(IPreparationCounterRepository repository, IAuditEventDAO audit)
        {
            this.repository = repository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(SetPreparationCounterLastNumberRequest request)
        {
            // The counter is obtained without an id, so this handler always works on the counter
            // that Get returns.
            var counter = repository.Get();
            counter.SetLastNumber(request.LastNumber);

            // The audit text gets LastNumber + 1, not the stored value. A request with 40 is
            // logged with 41, and a request with 0 is logged with 1.
            audit.Register(Audit.Event(AuditEventType.PreparationCounter_Reset, request).Text(Res.Msg.MSG_PREPARATION_COUNTER_RESET, request.LastNumber + 1));

            return new SetPreparationCounterLastNumberResponse();
        }
    }
}
