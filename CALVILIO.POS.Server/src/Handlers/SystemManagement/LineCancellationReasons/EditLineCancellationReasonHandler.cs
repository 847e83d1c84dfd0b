/*
 * Loads one line cancellation reason by the requested id and returns it mapped to the edit DTO
 * that SaveLineCancellationReasonHandler later receives back. The lookup and the mapping run
 * inside one UnitOfWork transaction, which is committed before the response leaves the using
 * block.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;


namespace CALVILIO.POS.Server.Handlers.SystemManagement.LineCancellationReasons
{
    public class EditLineCancellationReasonHandler : AbstractMessageHandler<EditLineCancellationReasonRequest>
    {
        private readonly ILineCancellationReasonRepository repository;
        private readonly IMapper<LineCancellationReason, LineCancellationReasonForEditionDTO> mapper;

        public EditLineCancellationReasonHandler(ILineCancellationReasonRepository repository, IMapper<LineCancellationReason, LineCancellationReasonForEditionDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

        public override AbstractMessage Handle(EditLineCancellationReasonRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                var reason = repository.FindById(message.Id);
                // The DTO is built before Commit, so the mapper reads the entity while the
                // transaction is still open.
                var response = new EditLineCancellationReasonResponse { Data = mapper.Map(reason) };

                t.Commit();

                return response;
            }
        }
    }
}
