/*
 * Answers a POS client's request for its action buttons, split into those for the main view and
 * those for the select-location view. Server settings supply the enabled modules, and the
 * repository supplies every custom button mapped to definition DTOs. Both go to
 * ActionButtonFactory.CreateFactory. The factory is then asked twice for the request's POS type,
 * once per visibility. Each resulting button becomes a DTO whose light and dark skin images are
 * encoded as Base64 PNG.
 */
using System;
using System.Linq;

using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.ApplicationCore.UI.Actions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using DomainDisplay = CALVILIO.POS.Domain.Display;
using DomainRepositories = CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class GetAllActionButtonsHandler : AutoCommitMessageHandler<GetAllActionButtonsRequest>
{
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly DomainRepositories.ICustomActionButtonRepository repository;
    private readonly IMapper<DomainDisplay.CustomActionButton, ActionButtonDefinitionDTO> mapper;

    public GetAllActionButtonsHandler(IObjectPersister<ServerSettings> settingsStore, DomainRepositories.ICustomActionButtonRepository repository, IMapper<DomainDisplay.CustomActionButton, ActionButtonDefinitionDTO> mapper)
    {
        this.settingsStore = settingsStore;
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllActionButtonsRequest request)
    {
        var serverSettings = settingsStore.Load();

        var customActionButtons = repository.FindAll().Select(button => mapper.Map(button)).ToArray();

        // The enabled modules and custom buttons are fixed when the factory is built, so both
        // lists below come from the same inputs.
        var factory = ActionButtonFactory.CreateFactory(serverSettings.GetEnabledModules().ToArray(), customActionButtons);

        var buttonsForMainView = factory.CreateAll(request.PosType, ActionButtonVisibility.MainView)
            .Select(x => new ActionButtonDefinitionDTO {
                ActionId = x.ActionId,
                PosTypes = x.PosTypes,
                Text = x.Text,
                LightImageAsBase64 = GetImage(x, "_Light"),
                DarkImageAsBase64 = GetImage(x, "_Dark"),
                Visibility = [ActionButtonVisibility.MainView],
            }).ToArray();

        var buttonsForSelectLocationView = factory.CreateAll(request.PosType, ActionButtonVisibility.SelectLocationView)
            .Select(x => new ActionButtonDefinitionDTO {
                ActionId = x.ActionId,
                PosTypes = x.PosTypes,
                Text = x.Text,
                LightImageAsBase64 = GetImage(x, "_Light"),
                DarkImageAsBase64 = GetImage(x, "_Dark"),
                Visibility = [ActionButtonVisibility.SelectLocationView],
            }).ToArray();

        return new GetAllActionButtonsResponse {
            ButtonsForMainView = buttonsForMainView,
            ButtonsForSelectLocationView = buttonsForSelectLocationView,
        };
    }

    /// <summary>
    /// Returns an empty string rather than null when the button has no image for the given skin
    /// suffix. Otherwise the image is converted to PNG bytes and then to Base64 text.
    /// </summary>
    private static string GetImage(ActionButton button, string skin)
    {
        var image = button.GetSkinImage(skin);
        return image == null ? string.Empty : Convert.ToBase64String(image.ToPngByteArray());
    }
}
