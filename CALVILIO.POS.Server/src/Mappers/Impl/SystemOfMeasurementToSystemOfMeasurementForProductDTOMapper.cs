/*
 * Maps a SystemOfMeasurement into the DTO used for products, turning every unit from GetAllUnits
 * into a UnitOfMeasurementDTO through the injected unit mapper.
 */
using System.Linq;

using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SystemOfMeasurementToSystemOfMeasurementForProductDTOMapper : IMapper<SystemOfMeasurement, SystemOfMeasurementForProductDTO>
    {
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper;

        public SystemOfMeasurementToSystemOfMeasurementForProductDTOMapper(IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper)
        {
            this.unitMapper = unitMapper;
        }

        public SystemOfMeasurementForProductDTO Map(SystemOfMeasurement source)
        {
            // Unlike the edit mapper, which uses GetAdditionalUnits and gives the base unit only
            // by name, this sends the whole unit list as DTOs, in the order GetAllUnits returns
            // it.
            var units = source.GetAllUnits().Select(unitMapper.Map).ToArray();

            return new SystemOfMeasurementForProductDTO
                   {
                       Id = source.Id,
                       Name = source.Name,
                       Units = units
                   };
        }
    }
}
