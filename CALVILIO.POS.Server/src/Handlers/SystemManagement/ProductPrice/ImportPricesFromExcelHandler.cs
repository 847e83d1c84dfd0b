/*
 * Imports prices from the Excel data carried by the request. Server settings are loaded first so
 * their EnableSaleFormatsModule flag can be passed along with the data to the integration service.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    public class ImportPricesFromExcelHandler : AutoCommitMessageHandler<ImportPricesFromExcelRequest>
    {
        private readonly IExcelPriceIntegrationService priceIntegrationService;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public ImportPricesFromExcelHandler(IExcelPriceIntegrationService priceIntegrationService, IObjectPersister<ServerSettings> settingsStore)
        {
            this.priceIntegrationService = priceIntegrationService;
            this.settingsStore = settingsStore;
        }


        protected override AbstractMessage Process(ImportPricesFromExcelRequest request)
        {
            var settings = this.settingsStore.Load();
            this.priceIntegrationService.ImportFromExcel(request.Data, settings.EnableSaleFormatsModule);

            // The response carries no data: reaching this line means the import call returned,
            // while an exception from it leaves the method before any response is built.
            return new ImportPricesFromExcelResponse
            {

            };
        }
    }
}
