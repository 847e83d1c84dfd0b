/*
 * Flattens a POS record into a list-row DTO, copying its id, name and type plus the name and id of
 * its group and of that group's workplace.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PosToPosInListDTOMapper : IMapper<PosBase, PosInListDTO>
    {
        public PosInListDTO Map(PosBase source)
        {
            return new PosInListDTO
            {
                Id = source.Id,
                Name = source.Name,
                Type = source.Type,
                Group = source.Group.Name,
                GroupId = source.Group.Id,
                Workplace = source.Group.Workplace.Name,
                WorkplaceId = source.Group.Workplace.Id
            };
        }
    }
}
