/*
 * Copies only the identifier, name and type of a smart-menu order settings entity into a list-row
 * DTO, with no repository lookups.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class SmartMenuOrderSettingsToSmartMenuOrderSettingsInListDTO : IMapper<
    SmartMenuOrderSettings, SmartMenuOrderSettingsInListDTO>
{
    public SmartMenuOrderSettingsInListDTO Map(SmartMenuOrderSettings source)
    {
        return new SmartMenuOrderSettingsInListDTO
        {
            Id = source.Id,
            Name = source.Name,
            Type = source.Type
        };
    }
}
