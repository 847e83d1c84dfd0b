/*
 * Returns the web admin defaults: language, logo, the category tag lists for each area, and the
 * product list options. All of them are read from the one settings object the repository returns,
 * and each tag collection is copied into a new array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetWebAdminDefaultsHandler : AutoCommitMessageHandler<GetWebAdminDefaultsRequest>
    {
        private readonly IWebAdminRepository repository;

        public GetWebAdminDefaultsHandler(IWebAdminRepository repository) => this.repository = repository;

        protected override AbstractMessage Process(GetWebAdminDefaultsRequest request)
        {
           // The response's PurchaseOrderCategoryTags is filled from PurchaseOrdersCategoryTags;
           // the two names differ by one letter.
           var settings =  repository.Get();
            return new GetWebAdminDefaultsResponse
            {
                LanguageCode = settings.LanguageCode,
                LogoImageData = settings.LogoImageData,
                RestocksCategoryTags = settings.RestocksCategoryTags.ToArray(),
                PredefinedNotesCategoryTags = settings.PredefinedNotesCategoryTags.ToArray(),
                MenusCategoryTags = settings.MenusCategoryTags.ToArray(),
                ReportsCategoryTags = settings.ReportsCategoryTags.ToArray(),
                InventoryCountsCategoryTags = settings.InventoryCountsCategoryTags.ToArray(),
                PurchaseOrderCategoryTags = settings.PurchaseOrdersCategoryTags.ToArray(),
                StockTransfersCategoryTags = settings.StockTransfersCategoryTags.ToArray(),
                IncludePricesInProductList = settings.IncludePricesInProductList,
                MaxProductsInProductList = settings.MaxProductsInProductList
            };
        }
    }
}
