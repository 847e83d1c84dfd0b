/*
 * Loads one major group by the requested id and returns it mapped to the edit DTO that
 * ValidateMajorGroupHandler and SaveMajorGroupHandler later receive back. The lookup and the
 * mapping run inside one UnitOfWork transaction, which is committed before returning.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.Stack.Persistence;


namespace CALVILIO.POS.Server.Handlers.SystemManagement.MajorGroups
{
    public class EditMajorGroupHandler : AbstractMessageHandler<EditMajorGroupRequest>
    {
        private readonly IMajorGroupRepository repository;
        private readonly IMapper<MajorGroup, MajorGroupForEditionDTO> mapper;

        public EditMajorGroupHandler(IMajorGroupRepository repository, IMapper<MajorGroup, MajorGroupForEditionDTO> mapper)

        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditMajorGroupRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                var majorGroup = repository.FindById(message.Id);
                // The mapping runs before Commit, so the mapper works on the entity while the
                // transaction is still open.
                var response = new EditMajorGroupResponse { Data = mapper.Map(majorGroup) };

                t.Commit();

                return response;
            }
        }
    }
}
