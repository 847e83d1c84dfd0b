/*
 * Builds a prefilled edit DTO for copying a major group. The source is loaded and mapped, given Id
 * 0 so SaveMajorGroupHandler will insert it as a new group, and its name is passed through
 * MarkAsCopy. The DTO is only returned to the caller; nothing is saved here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.MajorGroups
{
    public class DuplicateMajorGroupHandler : AbstractMessageHandler<DuplicateMajorGroupRequest>
    {
        private readonly IMajorGroupRepository repository;
        private readonly IMapper<MajorGroup, MajorGroupForEditionDTO> mapper;

        public DuplicateMajorGroupHandler
            (IMajorGroupRepository repository, IMapper<MajorGroup, MajorGroupForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(DuplicateMajorGroupRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                var majorGroup = repository.FindById(message.Id);

                var dto = mapper.Map(majorGroup);
                // SaveMajorGroupHandler.GetMajorGroup creates a new MajorGroup for Id 0 instead of
                // loading the source.
                dto.Id = 0;

                dto.Name = dto.Name.MarkAsCopy();

                // The transaction is rolled back rather than committed, so nothing done through it
                // is persisted. The DTO already built in memory is not affected and is still
                // returned.
                t.Rollback();

                return new DuplicateMajorGroupResponse { Data = dto };
            }
        }
    }
}
