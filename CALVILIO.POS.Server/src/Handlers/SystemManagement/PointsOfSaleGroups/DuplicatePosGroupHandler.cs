/*
 * Prepares an unsaved duplicate of a point-of-sale group for the editor. It maps the stored group
 * to an edition DTO, clears the Id and changes the name with GetCopyOfText. Nothing is written to
 * the repository here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class DuplicatePosGroupHandler : AutoCommitMessageHandler<DuplicatePosGroupRequest>
    {

        private readonly IPosGroupRepository repository;
        private readonly IMapper<PosGroup, PosGroupForEditionDTO> mapper;

        public DuplicatePosGroupHandler(IPosGroupRepository repository, IMapper<PosGroup, PosGroupForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicatePosGroupRequest request)
        {
            var posGroup = repository.FindById(request.Id);

            var dto = mapper.Map(posGroup);
            // Setting the Id to 0 detaches the DTO from the stored group, so it no longer
            // identifies the original.
            dto.Id = 0;
            // The name is passed through GetCopyOfText so the duplicate shows a name that differs
            // from the source group's name.
            dto.Name = dto.Name.GetCopyOfText();

            return new DuplicatePosGroupResponse()
            {
                Data = dto
            };
        }
    }
}
