/*
 * Builds the screen configuration a kitchen display needs. It copies the stored display's
 * statuses, buttons, layout and style rules into a DTO and maps its preparation types. Server
 * settings are loaded on each request only to decide the hub address. The status collections are
 * copied with ToArray, so the DTO holds its own arrays rather than views over the display's
 * collections.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetKitchenDisplayConfigurationHandler : AutoCommitMessageHandler<GetKitchenDisplayConfigurationRequest>
    {
        private readonly IKitchenDisplayRepository repository;
        private readonly IMapper <PreparationType,PreparationTypeDTO> preparationTypeMapper;
        private readonly IObjectPersister<ServerSettings> serverSettingsStore;
       
        public GetKitchenDisplayConfigurationHandler
        (
            IKitchenDisplayRepository repository,
            IMapper<PreparationType,PreparationTypeDTO> preparationTypeMapper,
            IObjectPersister<ServerSettings> serverSettingsStore
        
        )
        {
            this.repository = repository;
            this.preparationTypeMapper = preparationTypeMapper;
            this.serverSettingsStore = serverSettingsStore;
        }

        protected override AbstractMessage Process(GetKitchenDisplayConfigurationRequest request)
        {
            // Every field below is read from this one display, so the configuration describes the
            // display named in the request.
            var display = repository.FindById(request.DisplayId);
            // Load is called on every request; only InstallationType and HubUrl are used from it.
            var settings = serverSettingsStore.Load();
            // HubUrl is an empty string unless the installation type is HubClient. For any other
            // installation type, the response sends an empty string even when a HubUrl is
            // configured.
            return new GetKitchenDisplayConfigurationResponse
            {
                Configuration = new KitchenDisplayConfigurationDTO
                {
                    PreparationEntryDirection = display.PreparationEntryDirection,
                    ConsolidateLinesOnScreen = display.ConsolidateLinesOnScreen,
                    MainStatuses = display.MainLineStatuses.ToArray(),
                    SecondaryStatuses = display.SecondaryLineStatuses.ToArray(),
                    CounterFilterStatuses = display.CounterFilterStatuses.ToArray(),
                    Type = display.Type,
                    PreparationTypes = display.PreparationTypes.Select(x => preparationTypeMapper.Map(x)).ToArray(),
                    VisualizationMode = display.VisualizationMode,
                    Rows = display.Rows,
                    EnableStartCookingButton = display.EnableStartCookingButton,
                    EnableFinishCookingButton = display.EnableFinishCookingButton,
                    EnableServePreparationButton = display.EnableServePreparationButton,
                    EnablePrintOrderButton = display.EnablePrintOrderButton,
                    JsonStyleRules = display.JsonStyleRules,
                    // Displays reach the hub only on hub-client installations, as in the session.
                    HubUrl = settings.InstallationType == InstallationType.HubClient ? settings.HubUrl : string.Empty
                }
            };
        }
    }
}
