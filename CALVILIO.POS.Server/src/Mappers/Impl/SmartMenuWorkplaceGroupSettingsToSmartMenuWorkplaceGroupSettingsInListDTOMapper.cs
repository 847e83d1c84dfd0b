/*
 * Reduces a smart-menu workplace group to the identifier and name shown in a list, leaving out the
 * menus, workplaces and per-workplace settings that the edition mapper fills.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class SmartMenuWorkplaceGroupSettingsToSmartMenuWorkplaceGroupSettingsInListDTOMapper : IMapper<
    SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsInListDTO>
{
    public SmartMenuWorkplaceGroupSettingsInListDTO Map(SmartMenuWorkplaceGroupSettings source)
    {
        return new SmartMenuWorkplaceGroupSettingsInListDTO
        {
            Id = source.Id,
            Name = source.Name
        };
    }
}
