/*
 * Builds the editing data for a new incoming delivery note without storing anything: a fresh,
 * empty note is mapped for the requesting user inside a transaction that is then rolled back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    /// <summary>
    /// Handler para crear un pedido de entrada
    /// </summary>
    public class CreateIncomingDeliveryNoteHandler : AbstractMessageHandler<CreateIncomingDeliveryNoteRequest>
    {
        private readonly IIncomingDeliveryNoteForEditionMapper mapper;

        public CreateIncomingDeliveryNoteHandler(IIncomingDeliveryNoteForEditionMapper mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateIncomingDeliveryNoteRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The mapper gets an entity that was never loaded or saved, so the DTO holds only
                // what the constructor and mapper fill in.
                var data = mapper.Map(new IncomingDeliveryNote(), message.Sender.UserId.Value);
                // Rolling back before returning discards any change the mapping made in the unit
                // of work, so opening a new note saves nothing.
                transaction.Rollback();

                var response = new CreateIncomingDeliveryNoteResponse();
                ((CreateResponse<IncomingDeliveryNoteForEditionDTO>)response).Data = data;
                return response;
            }
        }
    }
}
