/*
 * Copies a Workplace's id, manager, name, telephone, communications flag and global id into a
 * WorkplaceInListDTO, with no lookups or conversions.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class WorkplaceToWorkplaceInListDTOMapper: IMapper<Workplace, WorkplaceInListDTO>
    {
        public WorkplaceInListDTO Map(Workplace source)
        {
            return new WorkplaceInListDTO
            {
                Id = source.Id,
                Manager = source.Manager,
                Name = source.Name,
                Telephone = source.Telephone,
                EnableCommunications = source.EnableCommunications,
                GlobalId = source.GlobalId
            };
        }
    }
}
