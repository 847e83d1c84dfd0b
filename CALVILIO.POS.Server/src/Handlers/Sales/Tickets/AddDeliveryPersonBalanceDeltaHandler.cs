/*
 * Adjusts the running balance of a delivery person at the sending POS's workplace and audits the
 * change. The delta is registered first and the balance is read back afterwards, so the audit text
 * shows the balance after the adjustment together with the person's name and the reason.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class AddDeliveryPersonBalanceDeltaHandler : AutoCommitMessageHandler<AddDeliveryPersonBalanceDeltaRequest>
    {
        private readonly IUserRepository userRepository;
        private readonly IDeliveryPersonBalanceService balanceService;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public AddDeliveryPersonBalanceDeltaHandler(IUserRepository userRepository, IAuditEventDAO auditory, IPosRepository posRepository, IDeliveryPersonBalanceService balanceService)
        {
            this.userRepository = userRepository;
            this.auditory = auditory;
            this.posRepository = posRepository;
            this.balanceService = balanceService;
        }

        protected override AbstractMessage Process(AddDeliveryPersonBalanceDeltaRequest request)
        {
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            var deliveryPerson = userRepository.FindById(request.DeliveryPersonId);

            // Balances are kept per workplace, taken from the POS that sent the request.
            balanceService.RegisterBalanceDelta(pos.Workplace, deliveryPerson, request.Delta);
            var newBalance = balanceService.GetBalance(pos.Workplace, deliveryPerson);

            // A positive delta is audited as an addition, and zero or negative as a subtraction.
            // The amount is shown without its sign, so a delta of -15 is logged as a subtraction
            // of 15. A null or empty reason is replaced by a localized placeholder text.
            auditory.Register(Audit.Event(request.Delta > 0 ? Bus.Security.DTOs.AuditEventType.DeliveryPerson_AddBalanceDelta : Bus.Security.DTOs.AuditEventType.DeliveryPerson_SubstractBalanceDelta, request).Text(
                request.Delta > 0 ? Res.Msg.MSG_ADD_DELIVERY_PERSON_BALANCE_DELTA : Res.Msg.MSG_SUBSTRACT_DELIVERY_PERSON_BALANCE_DELTA, deliveryPerson.Name,
                Math.Abs(request.Delta), newBalance,
                string.IsNullOrEmpty(request.Reason) ? Localize.Text(Res.Msg.MSG_DELIVERY_PERSON_BALANCE_DELTA_EMPTY_REASON) : request.Reason));

            return new AddDeliveryPersonBalanceDeltaResponse();
        }
    }
}
