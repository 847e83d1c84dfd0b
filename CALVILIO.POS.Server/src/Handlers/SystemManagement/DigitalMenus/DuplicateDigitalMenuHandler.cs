/*
 * Prepares a copy of an existing digital menu for editing without storing it. The source menu is
 * loaded and mapped to its edition DTO, then the DTO's id, URL, name and owner machine id are
 * rewritten.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Common;
using static CALVILIO.POS.Infrastructure.Extensions.StringExtensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus;

public class DuplicateDigitalMenuHandler : AutoCommitMessageHandler<DuplicateDigitalMenuRequest>
{
    private readonly IDigitalMenuRepository repository;
    private readonly IMapper<DigitalMenu, DigitalMenuForEditionDTO> mapper;
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly IMachineIdGenerator machineIdGenerator;//USED IN Process mehod

    public DuplicateDigitalMenuHandler(IDigitalMenuRepository repository,
        IMapper<DigitalMenu, DigitalMenuForEditionDTO> mapper,
        IObjectPersister<ServerSettings> settingsStore,
        IMachineIdGenerator machineIdGenerator)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.settingsStore = settingsStore;
        this.machineIdGenerator = machineIdGenerator;
    }

    protected override AbstractMessage Process(DuplicateDigitalMenuRequest request)
    {
        var digitalMenu = repository.FindById(request.Id);
        var dto = mapper.Map(digitalMenu);
        var serverSettings = settingsStore.Load();

        // Clearing the id detaches the DTO from the source menu's record.
        dto.Id = 0;
        // The loaded server settings turn a freshly created global id into a URL, so the copy does
        // not share the source menu's address.
        dto.SmartMenuUrl = serverSettings.GetSmartMenuUrl(GlobalId.Create());
        // GetCopyOfText turns the source name into its copy form. The owner machine id on the next
        // line is regenerated rather than inherited.
        dto.Name = dto.Name.GetCopyOfText();
        dto.OwnerMachineId = machineIdGenerator.Generate();

        return new DuplicateDigitalMenuResponse { Data = dto };
    }
}
