/*
 * Builds the edit DTO for a SystemOfMeasurement, reducing the base unit to its name and mapping
 * each additional unit through the injected unit mapper.
 */
using System.Linq;

using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SystemOfMeasurementToSystemOfMeasurementForEditionDTOMapper : IMapper<SystemOfMeasurement, SystemOfMeasurementForEditionDTO>
    {
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper;

        public SystemOfMeasurementToSystemOfMeasurementForEditionDTOMapper(IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper)
        {
            this.unitMapper = unitMapper;
        }

        public SystemOfMeasurementForEditionDTO Map(SystemOfMeasurement source)
        {
            // BaseUnit is wrapped with ToMaybe and converted to its name, falling back to an empty
            // string when the Maybe holds no value. The in-list mapper instead reads BaseUnit.Name
            // directly.
            return new SystemOfMeasurementForEditionDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           BaseUnit = source.BaseUnit.ToMaybe().Convert(x => x.Name).GetValueOr(""),
                           AdditionalUnits = source.GetAdditionalUnits().Select(unitMapper.Map).ToArray()
                       };
        }
    }
}
