/*
 * Exports prices for the requested families and categories. It first loads the server settings,
 * then passes their EnableSaleFormatsModule flag and the id filters to the Excel integration
 * service. Whatever data the service produces is returned in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    public class ExportPricesToExcelHandler : AutoCommitMessageHandler<ExportPricesToExcelRequest>
    {
        private readonly IExcelPriceIntegrationService priceIntegrationService;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public ExportPricesToExcelHandler(IExcelPriceIntegrationService priceIntegrationService, IObjectPersister<ServerSettings> settingsStore)
        {
            this.priceIntegrationService = priceIntegrationService;
            this.settingsStore = settingsStore;
        }


        protected override AbstractMessage Process(ExportPricesToExcelRequest request)
        { 
            // Settings are loaded on every request instead of being held in a field, so a change
            // to the stored flag takes effect on the next export.
            ServerSettings settings = this.settingsStore.Load();
            return new ExportPricesToExcelResponse
            {
                Data = this.priceIntegrationService.ExportToExcel(settings.EnableSaleFormatsModule, request.FamilyIds, request.CategoryIds)
            };
        }
    }
}
