/*
 * Converts a time frame group into its edition DTO. It copies the id and name and maps each
 * contained time frame through the injected TimeFrame-to-DTO mapper.
 */
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

///
/// Entity mapper implementation.
///
public class TimeFrameGroupToTimeFrameGroupForEditionDTOMapper : IMapper<TimeFrameGroup, TimeFrameGroupForEditionDTO> {
    private readonly IMapper<TimeFrame, TimeFrameDTO> mapper;

    public TimeFrameGroupToTimeFrameGroupForEditionDTOMapper(IMapper<TimeFrame, TimeFrameDTO> mapper) {
        this.mapper = mapper;
    }

    public TimeFrameGroupForEditionDTO Map(TimeFrameGroup source) {
        // Time frames keep their source order and are turned into an array, so the DTO holds no
        // deferred query over the group.
        return new() {
            Id = source.Id,
            Name = source.Name,
            TimeFrames = source.TimeFrames.Select(mapper.Map).ToArray()
        };
    }
}
