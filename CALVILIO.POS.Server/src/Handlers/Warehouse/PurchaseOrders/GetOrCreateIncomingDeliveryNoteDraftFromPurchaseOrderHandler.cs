/*
 * Returns an editable incoming delivery note draft for a purchase order, either reusing a draft
 * already linked to that order or building and saving a new one. Process loads the order and asks
 * the note repository for drafts stored under the order's id. When one exists, it is mapped
 * straight to the edition DTO for the sending user. Otherwise the order goes through two mappers
 * in turn: order to edition DTO, then edition DTO to domain note. That new note is saved and then
 * mapped back to the same DTO shape, so both branches reply with the same type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderHandler : AutoCommitMessageHandler<GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderRequest>
    {
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IPurchaseOrderRepository orderRepository;

        private readonly IMapper<PurchaseOrder, IncomingDeliveryNoteForEditionDTO> orderToNoteForEditionMapper;
        private readonly IMapper<IncomingDeliveryNoteForEditionDTO, IncomingDeliveryNote> noteForEditionDTOToNoteMapper;

        private readonly IIncomingDeliveryNoteForEditionMapper noteToForEditionDTOMapper;

        public GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderHandler(IIncomingDeliveryNoteRepository noteRepository, IPurchaseOrderRepository orderRepository, IMapper<PurchaseOrder, IncomingDeliveryNoteForEditionDTO> orderToNoteForEditionMapper, IMapper<IncomingDeliveryNoteForEditionDTO, IncomingDeliveryNote> noteForEditionDTOToNoteMapper, IIncomingDeliveryNoteForEditionMapper noteToForEditionDTOMapper)
        {
            this.orderToNoteForEditionMapper = orderToNoteForEditionMapper;
            this.noteForEditionDTOToNoteMapper = noteForEditionDTOToNoteMapper;
            this.noteToForEditionDTOMapper = noteToForEditionDTOMapper;
            this.noteRepository = noteRepository;
            this.orderRepository = orderRepository;
        }

        protected override AbstractMessage Process(GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderRequest request)
        {
            var order = orderRepository.FindById(request.PurchaseOrderId);
            // When several drafts exist, LastOrDefault takes the last one in the order the
            // repository returns them. An empty result gives null, which sends control to the
            // creation path below.
            var draft = noteRepository.FindDraftsByPurchaseOrderId(order.Id).LastOrDefault();
            if (draft != null)
            {
                // The existing draft is returned unchanged, so repeated calls for the same order
                // reuse it rather than piling up new notes.
                return new GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderResponse
                {
                    Note = noteToForEditionDTOMapper.Map(draft, request.Sender.UserId.Value),
                };
            }
            // The new note is built in two steps, passing through
            // IncomingDeliveryNoteForEditionDTO. It therefore gets its content from the same
            // DTO-to-note mapping that turns client-edited notes into domain objects.
            var note = noteForEditionDTOToNoteMapper.Map(orderToNoteForEditionMapper.Map(order));
            // The note is saved before it is mapped back for the reply, so the response describes
            // the note as it was handed to the repository.
            noteRepository.Save(note);
            return new GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderResponse
            {
                Note = noteToForEditionDTOMapper.Map(note, request.Sender.UserId.Value),
            };
        }
    }
}
