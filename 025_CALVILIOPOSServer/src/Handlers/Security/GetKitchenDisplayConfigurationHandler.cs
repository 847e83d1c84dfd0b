using CALVILIO.POS.Bus.Common.Messages;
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
    }
}
