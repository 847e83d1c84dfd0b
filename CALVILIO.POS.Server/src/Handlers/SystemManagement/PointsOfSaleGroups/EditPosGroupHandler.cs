/*
 * Loads one point-of-sale group by id and returns it as an edition DTO for the editor. Unlike most
 * handlers here, it overrides Handle instead of Process and opens no transaction itself.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class EditPosGroupHandler : AbstractMessageHandler<EditPosGroupRequest>
    {
        private readonly IPosGroupRepository repository;
        private readonly IMapper<PosGroup, PosGroupForEditionDTO> mapper;

        public EditPosGroupHandler(IPosGroupRepository repository, IMapper<PosGroup, PosGroupForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditPosGroupRequest message)
        {
            // The entity from FindById goes straight to the mapper, with no checks in between. The
            // DTO carries the stored Id, so the editor works on the existing group.
            var posGroup = repository.FindById(message.Id);

            return new EditPosGroupResponse()
            {
                Data = mapper.Map(posGroup)
            };
           
        }
    }
}
