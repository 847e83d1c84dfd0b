using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
    /// <summary>
    /// Handler para des-confirmar un inventario
    /// </summary>
    public class UnConfirmInventoryHandler : AutoCommitMessageHandler<UnConfirmInventoryRequest>
    {
        private readonly IInventoryRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IInventoryForEditionMapper mapper;

        public UnConfirmInventoryHandler(IInventoryRepository repository, IAuditEventDAO auditory, IInventoryForEditionMapper mapper)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(UnConfirmInventoryRequest request)
        {
            // Unlike the other inventory handlers, no warehouse close-out check is made before
            // unconfirming.
            var inventory = repository.GetForModification(request.Inventory.Id);
            inventory.UnConfirm();
            // The audit entry is built after UnConfirm so its text and details reflect the
            // unconfirmed state.
            auditory.Register(Audit.Event(AuditEventType.Inventory_UnConfirm, request)
                .Text(Msg.MSG_INVENTORY_UNCONFIRMED, Audit.String(inventory))
                .Details(Audit.Details(inventory)));

            return new UnConfirmInventoryResponse
            {
                Inventory = mapper.Map(inventory, request.Sender.UserId.Value)

            };
        }
    }
}
