/*
 * Creates a domain time frame from its DTO by passing the name, start and end to the TimeFrame
 * constructor.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

///
/// Entity mapper implementation.
///
public class TimeFrameDTOToTimeFrameMapper : IMapper<TimeFrameDTO, TimeFrame> {

    public TimeFrame Map(TimeFrameDTO source) {
        return new(source.Name, source.Start, source.End);
    }
}
