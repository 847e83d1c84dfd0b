/*
 * Produces an empty major group for the client to fill in. The handler builds a fresh MajorGroup
 * in memory and converts it with the injected mapper into the edition DTO returned in the
 * response. The entity is never handed to a repository here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.MajorGroups
{
    public class CreateMajorGroupHandler : AbstractMessageHandler<CreateMajorGroupRequest>
    {
        private readonly IMapper<MajorGroup, MajorGroupForEditionDTO> mapper;

        public CreateMajorGroupHandler(IMapper<MajorGroup, MajorGroupForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateMajorGroupRequest message)
        {
            // The transaction wraps only construction and mapping, and is committed before the DTO
            // is returned. Any data the mapper reads inside the unit of work falls within that
            // transaction.
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var entity = new MajorGroup();
                var dto = mapper.Map(entity);

                transaction.Commit();

                return new CreateMajorGroupResponse { Data = dto };
            }
        }
    }
}
