/*
 * Answers an Excel price export request by loading the server settings, passing their sale-formats
 * flag together with the request's family and category ids to the Excel price integration service,
 * and returning the service's output unchanged as the response Data.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class ExportPricesToExcelHandler : AutoCommitMessageHandler<ExportPricesToExcelRequest>
    {
        private readonly IExcelPriceIntegrationService priceIntegrationService;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public ExportPricesToExcelHandler(IExcelPriceIntegrationService priceIntegrationService,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.priceIntegrationService = priceIntegrationService;
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(ExportPricesToExcelRequest request)
        {
            var serverSettings = settingsStore.Load();
            // The ids go through as given, so any filtering by family or category is done inside
            // the service.
            var data = priceIntegrationService.ExportToExcel(serverSettings.EnableSaleFormatsModule, request.FamilyIds, request.CategoryIds);

            return new ExportPricesToExcelResponse
            {
                Data = data
            };
        }
    }
}
