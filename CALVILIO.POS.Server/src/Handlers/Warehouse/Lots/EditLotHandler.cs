/*
 * Loads a lot by id and returns it as an edition DTO for the client to edit. Unlike the other lot
 * handlers, it derives from the plain handler base rather than the auto-commit one. It opens and
 * commits its own transaction around the read and the mapping.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class EditLotHandler : AbstractMessageHandler<EditLotRequest>
    {
        private readonly ILotRepository repository;
        private readonly IMapper<Domain.Warehouse.Lot, LotForEditionDTO> mapper;

        public EditLotHandler(ILotRepository repository, IMapper<Domain.Warehouse.Lot, LotForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditLotRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var lot = repository.FindById(message.Id);
                var dto = mapper.Map(lot);
                // Mapping runs before the commit, inside the transaction, so the mapper reads the
                // lot while the transaction is still open.
                transaction.Commit();
                return new EditLotResponse { Data = dto };
            }
        }
    }
}
