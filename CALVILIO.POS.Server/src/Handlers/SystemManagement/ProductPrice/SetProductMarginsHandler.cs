/*
 * Writes edited margins as prices on one price list. It loads the list, then fetches cost prices
 * for every sale format in the request with one stock service call. For each edited entry it sets
 * the price using that cost, the merged new-or-existing prices and the list's current VAT id. Once
 * all entries are written it registers a single audit event. GetPrices and GetOldPrice decide,
 * role by role, which price is written.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    public class SetProductMarginsHandler : AutoCommitMessageHandler<SetProductMarginsRequest>
    {
        private readonly IPriceListRepository priceListRepository;
        private readonly IStockService stockService;
        private readonly IAuditEventDAO auditory;


        public SetProductMarginsHandler(IPriceListRepository priceListRepository, IAuditEventDAO auditory, IStockService stockService)
        {
            this.priceListRepository = priceListRepository;
            this.auditory = auditory;
            this.stockService = stockService;
        }


        protected override AbstractMessage Process(SetProductMarginsRequest request)
        {            
            PriceList priceList = priceListRepository.FindById(request.PriceListId);
            // A single batch lookup covers every sale format id in the request, and ToArray fixes
            // the result so the per-entry First searches below scan an array.
            var costPrices = this.stockService.GetSaleFormatCostPrices(request.Margins.Select(x => x.SaleFormatId).ToArray()).ToArray();

            foreach (var product in request.Margins)
            {
                // First throws if the stock service returned no cost for this sale format, which
                // aborts the request before the audit event is registered; with several matches
                // the first is used.
                decimal costPrice = costPrices.First(x => x.SaleFormatId == product.SaleFormatId).CostPrice;
                
                // The VAT id comes from the price list itself, not from the request, and
                // ReferenceCostPriceUpdateMode.Always is passed for every entry.
                priceList.SetPrice(product.SaleFormatId, costPrice, GetPrices(product, priceList), priceList.GetVatId(product.SaleFormatId), ReferenceCostPriceUpdateMode.Always);
            }


            auditory.Register(Audit.Event(AuditEventType.Product_ChangePricesByMargin, request)
                .Text(Msg.MSG_PRODUCT_PRICES_MODIFIED));
            
            return new SetProductMarginsResponse();
        }

        private Prices GetPrices(ProductMarginForEditionDTO margin, PriceList priceList)
        {
            // Each role takes the request's new price when it is set and otherwise keeps what the
            // list already holds. Example: NewMainPrice 5, NewAddinPrice null and no stored addin
            // price gives main 5 and addin null.
            decimal? mainPrice = margin.NewMainPrice ?? GetOldPrice(priceList, margin.SaleFormatId, SaleFormatRole.Main);
            decimal? addinPrice = margin.NewAddinPrice ?? GetOldPrice(priceList, margin.SaleFormatId, SaleFormatRole.Addin);
            decimal? menuItemPrice = margin.NewMenuItemPrice ?? GetOldPrice(priceList, margin.SaleFormatId, SaleFormatRole.MenuItem);

            return new Prices(mainPrice, addinPrice, menuItemPrice);
        }

        private decimal? GetOldPrice(PriceList priceList, int saleFormatId, SaleFormatRole role)
        {
            // With no stored price, the menu item role falls back to 0 while the main and addin
            // roles fall back to null.
            if (!priceList.HasPrice(saleFormatId, role))
                return role == SaleFormatRole.MenuItem ? 0 : (decimal?)null;
            
            return priceList.GetPrice(saleFormatId, role);
        }
    }
}
