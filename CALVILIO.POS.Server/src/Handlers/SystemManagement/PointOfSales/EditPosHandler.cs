/*
 * Loads one point of sale by id and returns it as an edition DTO for the edit form. The read and
 * the mapping both happen inside a transaction that is committed before the response is built.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class EditPosHandler : AbstractMessageHandler<EditPosRequest>
    {
        private readonly IPosRepository repository;
        private readonly IMapper<PosBase, PosForEditionDTO> mapper;

        public EditPosHandler(IPosRepository repository, IMapper<PosBase, PosForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditPosRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The `FindById` result goes straight to the mapper; this handler has no branch
                // for an id that finds nothing.
                PosBase pos = this.repository.FindById(message.Id);
                // Mapping before `Commit` keeps the unit of work open while the mapper reads the
                // entity and anything it reaches through it.
                PosForEditionDTO posDTO = this.mapper.Map(pos);

                transaction.Commit();

                return new EditPosResponse
                {
                    Data = posDTO
                };
            }
        }
    }
}
