/*
 * Builds the edit-form DTO for one smart-menu workplace group. The group's own fields are copied,
 * and every per-workplace setting goes through its own mapper. The form's choice lists are every
 * digital menu and every workplace read from their repositories. The smart-menu center comes from
 * server settings, which are loaded once per call.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class SmartMenuWorkplaceGroupSettingsToSmartMenuWorkplaceGroupSettingsForEditionDTOMapper(
    IDigitalMenuRepository digitalMenuRepository,
    IMapper<DigitalMenu, DigitalMenuInListDTO> digitalMenuMapper,
    IMapper<DigitalMenuByWorkplaceSettings, DigitalMenuByWorkplaceSettingsForEditionDTO> digitalMenuByWorkplaceMapper,
    IWorkplaceRepository workplaceRepository,
    IMapper<Workplace, WorkplaceInListDTO> workplaceMapper,
    IObjectPersister<ServerSettings> settingsStore)
    : IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsForEditionDTO>
{
    public SmartMenuWorkplaceGroupSettingsForEditionDTO Map(SmartMenuWorkplaceGroupSettings source)
    {
        // Server settings are loaded on each Map call, and only their SmartMenuCenter value is
        // used.
        var serverSettingsStoreReader = settingsStore.Load();

        return new SmartMenuWorkplaceGroupSettingsForEditionDTO
        {
            BaseDigitalMenu = digitalMenuMapper.Map(digitalMenuRepository.FindByGlobalId(source.BaseDigitalMenuId) ??
                                                    new DigitalMenu()),
            ExistingDigitalMenus = digitalMenuRepository.FindAll().Select(digitalMenuMapper.Map).ToArray(),
            Id = source.Id,
            Name = source.Name,
            ExistingWorkplaces = workplaceRepository.FindAll().Select(workplaceMapper.Map).ToArray(),
            Settings = source.DigitalMenuByWorkplaceSettings.Select(digitalMenuByWorkplaceMapper.Map).ToArray(),
            SmartMenuCenter = serverSettingsStoreReader.SmartMenuCenter, 
            GroupId = source.GroupId,
        };
    }
}
