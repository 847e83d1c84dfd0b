/*
 * Imports prices from spreadsheet data carried in the request, handing the data to the Excel price
 * integration service together with the server's sale formats module setting, and returns an empty
 * response.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class ImportPricesFromExcelHandler : AutoCommitMessageHandler<ImportPricesFromExcelRequest>
    {
        private readonly IExcelPriceIntegrationService priceIntegrationService;
        /// <summary>
        /// Read on every request instead of once in the constructor.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public ImportPricesFromExcelHandler(
            IExcelPriceIntegrationService priceIntegrationService,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.priceIntegrationService = priceIntegrationService;
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(ImportPricesFromExcelRequest request)
        {
            // Loading here means each import uses the settings stored at the time of the request.
            var settings = settingsStore.Load();
            // The sale formats flag is passed through so the import service can act on it.
            priceIntegrationService.ImportFromExcel(request.Data, settings.EnableSaleFormatsModule);
            return new ImportPricesFromExcelResponse();
        }
    }
}
