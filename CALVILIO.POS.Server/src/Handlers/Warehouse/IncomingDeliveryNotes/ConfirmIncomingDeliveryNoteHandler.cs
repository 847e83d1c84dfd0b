/*
 * Confirms a single incoming delivery note and returns it mapped for edition. Process checks the
 * sender's permission, loads the note, rejects it if its warehouse is closed, confirms it and
 * registers an audit entry with details. The confirmed note is then mapped. When the request
 * forces it, cost prices are recalculated from that mapped data and applied to the note's
 * warehouse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    /// <summary>
    /// Handler para confirmar un pedido de entrada
    /// </summary>
    public class ConfirmIncomingDeliveryNoteHandler : AutoCommitMessageHandler<ConfirmIncomingDeliveryNoteRequest>
    {
        private readonly IWarehouseDocumentService service;
        private readonly IIncomingDeliveryNoteRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IIncomingDeliveryNoteForEditionMapper mapper;
        private readonly IPurchaseCostPriceCalculator calculator;
        private readonly ICalculatedCostPricesUpdaterService calculatedCostPricesUpdater;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

        public ConfirmIncomingDeliveryNoteHandler(IWarehouseDocumentService service, IIncomingDeliveryNoteRepository repository, IAuditEventDAO auditory, IIncomingDeliveryNoteForEditionMapper mapper, IPurchaseCostPriceCalculator calculator, ICalculatedCostPricesUpdaterService calculatedCostPricesUpdater, IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.service = service;
            this.repository = repository;
            this.auditory = auditory;
            this.mapper = mapper;
            this.calculator = calculator;
            this.calculatedCostPricesUpdater = calculatedCostPricesUpdater;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
        }

        protected override AbstractMessage Process(ConfirmIncomingDeliveryNoteRequest request)
        {
            // Permission is checked by id before the note is loaded for modification.
            service.AssertUserCanHandleIncomingDeliveryNote(request.Sender.UserId.Value, request.IncomingDeliveryNoteId);
            // Every failure up to and including the close-out check happens before Confirm, so the
            // note's status is unchanged when the request fails at that point.
            var incomingDeliveryNote = repository.GetForModification(request.IncomingDeliveryNoteId);
            warehouseCloseOutRepository.AssertWarehouseIsNotClosed(incomingDeliveryNote);
            incomingDeliveryNote.Confirm();

            auditory.Register(Audit.Event(AuditEventType.IncomingDeliveryNote_Confirm, request)
                .Text(Msg.MSG_INCOMING_DELIVERY_NOTE_CONFIRM, Audit.String(incomingDeliveryNote))
                .Details(Audit.Details(incomingDeliveryNote)));

            // The mapped data is reused as the input for the cost calculation, using the
            // warehouse's purchase cost price policy.
            var data = mapper.Map(incomingDeliveryNote, request.Sender.UserId.Value);

            // Cost prices are only changed when the request forces it; a plain confirm leaves them
            // untouched.
            if (request.ForceCostPricesUpdate)
            {
                // The calculation takes both the policy and the whole mapped note from data, so
                // the mapping above must run before this branch.
                var calculated = calculator.CalculateCostPrices(data.Warehouse.PurchaseCostPricePolicy, data);
                // The target warehouse is taken from the entity, and the sender is passed through
                // with the calculated prices.
                calculatedCostPricesUpdater.Update(incomingDeliveryNote.Warehouse.Id, calculated, request.Sender);
            }

            // Data is the mapping taken after Confirm and before any cost price update, so the
            // client receives the note in its confirmed state.
            return new ConfirmIncomingDeliveryNoteResponse
            {
                Data = data
            };
        }
    }
}
