/*
 * Turns a domain time frame into its DTO by copying the name, start and end. It mirrors the
 * DTO-to-TimeFrame mapper.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    ///
    /// Entity mapper implementation.
    ///
    public class TimeFrameToTimeFrameDTOMapper : IMapper<TimeFrame, TimeFrameDTO>
    {

        public TimeFrameDTO Map(TimeFrame source)
        {
            return new()
            {
                Name = source.Name,
                Start = source.Start,
                End = source.End
            };
        }
    }
}
