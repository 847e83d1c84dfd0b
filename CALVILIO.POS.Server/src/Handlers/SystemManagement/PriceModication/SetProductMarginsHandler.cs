/*
 * Applies edited margins to a price list: it loads the list, fetches the cost price of every sale
 * format in the request in one call, writes each format's new prices with that cost and its
 * existing VAT id, and records one audit event. GetPrices and GetOldPrice fill in any price the
 * request leaves null from the prices the list already holds.
 */
using System.Linq;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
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
            var priceList = priceListRepository.FindById(request.PriceListId);
            // Cost prices for all sale formats are fetched in one batch before the loop, rather
            // than one call per margin.
            var costPrices = stockService.GetSaleFormatCostPrices(request.Margins.Select(x => x.SaleFormatId).ToArray()).ToArray();

            foreach (var margin in request.Margins)
            {
                // First throws if the batch has no entry for this sale format, which stops the
                // loop, so no audit event is recorded.
                var costPrice = costPrices.First(x => x.SaleFormatId == margin.SaleFormatId).CostPrice;
                // The VAT id is read from the price list itself, so editing margins never changes
                // a format's VAT.
                priceList.SetPrice(margin.SaleFormatId, costPrice, GetPrices(margin, priceList), priceList.GetVatId(margin.SaleFormatId), ReferenceCostPriceUpdateMode.OnPriceChanged);
            }

            // A single audit event is recorded for the whole request, after every margin has been
            // applied.
            auditory.Register(Audit.Event(AuditEventType.Product_ChangePricesByMargin, request).Text(Res.Msg.MSG_PRODUCT_PRICES_MODIFIED));

            return new SetProductMarginsResponse();
        }

        /// <summary>
        /// Merges edited and stored prices. Example: NewMainPrice 5, NewAddinPrice null with a
        /// stored addin price of 1.5, and NewMenuItemPrice null with no stored menu item price give
        /// Prices(5, 1.5, 0).
        /// </summary>
        private Prices GetPrices(ProductMarginForEditionDTO margin, PriceList priceList)
        {
            var mainPrice = margin.NewMainPrice ?? GetOldPrice(priceList, margin.SaleFormatId, SaleFormatRole.Main);
            var addinPrice = margin.NewAddinPrice ?? GetOldPrice(priceList, margin.SaleFormatId, SaleFormatRole.Addin);
            var menuItemPrice = margin.NewMenuItemPrice ?? GetOldPrice(priceList, margin.SaleFormatId, SaleFormatRole.MenuItem);
            return new Prices(mainPrice, addinPrice, menuItemPrice);
        }

        /// <summary>
        /// Returns the stored price for a role, or a default when the list holds none for that
        /// format and role.
        /// </summary>
        private decimal? GetOldPrice(PriceList priceList, int saleFormatId, SaleFormatRole role)
        {
            // A missing menu item price becomes 0, while missing main and addin prices stay null.
            if (!priceList.HasPrice(saleFormatId, role))
                return role == SaleFormatRole.MenuItem ? (decimal?)0 : null;

            return priceList.GetPrice(saleFormatId, role);
        }
    }
}
