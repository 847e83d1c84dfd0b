/*
 * Flattens a POS group into a list item by copying its id and name and taking the workplace's name
 * and id as plain fields.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PosGroupToPosGroupInListDTOMapper : IMapper<PosGroup, PosGroupInListDTO>
    {
        public PosGroupInListDTO Map(PosGroup source)
        {
            // Its output type is the element type of the edition mapper's ExistingPosGroups and
            // ValidPosGroups.
            return new PosGroupInListDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           Workplace = source.Workplace.Name,
                           WorkplaceId = source.Workplace.Id
                       };
        }
    }
}
