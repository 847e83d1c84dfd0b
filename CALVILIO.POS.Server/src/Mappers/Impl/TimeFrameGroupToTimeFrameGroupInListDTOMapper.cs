/*
 * Produces the lightweight list-row DTO for a time frame group. Only its id and name are carried
 * over, and its time frames are left out.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    ///
    /// Entity mapper implementation.
    ///
    public class TimeFrameGroupToTimeFrameGroupInListDTOMapper : IMapper<TimeFrameGroup, TimeFrameGroupInListDTO>
    {
        public TimeFrameGroupInListDTO Map(TimeFrameGroup source)
        {
            return new()
            {
                Id = source.Id,
                Name = source.Name
            };
        }
    }
}
