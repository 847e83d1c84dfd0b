/*
 * Flattens a scale counter into a list row with its number, id, name and scale count, showing its
 * workplace only by name.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ScaleCounterToScaleCounterInListDTOMapper : IMapper<ScaleCounter, ScaleCounterInListDTO>
    {
        public ScaleCounterInListDTO Map(ScaleCounter source)
        {
            // source.Workplace.Name is read directly, so the counter needs a workplace assigned.
            return new ScaleCounterInListDTO
            {
                CounterNumber = source.Number,
                Id = source.Id,
                Name = source.Name,
                ScaleCount = source.ScaleCount,
                AssignedWorkplace = source.Workplace.Name
            };
        }
    }
}
