/*
 * Produces the list-row DTO for a SystemOfMeasurement, carrying its Id, its name and the name of
 * its base unit.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SystemOfMeasurementToSystemOfMeasurementInListDTOMapper : IMapper<SystemOfMeasurement, SystemOfMeasurementInListDTO>
    {
        public SystemOfMeasurementInListDTO Map(SystemOfMeasurement source)
        {
            // BaseUnit is dereferenced directly, so this mapper expects a base unit to be set.
            return new SystemOfMeasurementInListDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           BaseUnit = source.BaseUnit.Name
                       };
        }
    }
}
