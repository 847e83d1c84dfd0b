/*
 * Copies a unit of measurement into its DTO, including its conversion factor to the base unit and
 * whether it is the base unit itself.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl;

///
/// Entity mapper implementation.
///
public class UnitOfMeasurementToUnitOfMeasurementDTOMapper : IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> {

    public UnitOfMeasurementDTO Map(UnitOfMeasurement source) {
        return new() {
            Id = source.Id,
            Name = source.Name,
            UnitToBaseFactor = source.UnitToBaseFactor,
            IsBase = source.IsBase
        };
    }
}
