/*
 * Answers a point-of-sale request for everything shown about one product when it is sold in a
 * given sale format at a given sale centre. Process first applies a licence gate. It then loads
 * the sale format and its product and reads stock when the product is stock controlled. It
 * assembles the data sheet, per-price-list prices, tags and allergens into one response. GetPrices
 * is the only helper, and all collaborators come through the constructor.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    /// <summary>
    /// Keeps no per-request state beyond the injected collaborators, so the same instance can serve
    /// any number of requests.
    /// </summary>
    public class GetProductDetailsInPosHandler : AutoCommitMessageHandler<GetProductDetailsInPosRequest>
    {
        private readonly ICurrentStockProvider stockProvider;
        private readonly IProductDataSheetProvider productDataSheetProvider;

        private readonly IPosRepository posRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly LicenseContainer licenseContainer;
        /// <summary>
        /// Turns each domain allergen of the product into the DTO sent to the client, one call per
        /// allergen.
        /// </summary>
        private readonly IMapper<Domain.Catalogue.Allergen, AllergenDTO> allergenMapper;
        private readonly IMapper<Domain.Catalogue.ProductTag, ProductTagDTO> tagMapper;

        public GetProductDetailsInPosHandler(IPosRepository posRepository,
            ICurrentStockProvider stockProvider,
            IProductDataSheetProvider productDataSheetProvider,
            IPriceListRepository priceListRepository,
            ISaleFormatRepository saleFormatRepository,
            ISaleCenterRepository saleCenterRepository,
            LicenseContainer licenseContainer,
            IMapper<Domain.Catalogue.Allergen, AllergenDTO> allergenMapper,
            IMapper<Domain.Catalogue.ProductTag, ProductTagDTO> tagMapper)
        {
            this.posRepository = posRepository;
            this.stockProvider = stockProvider;
            this.productDataSheetProvider = productDataSheetProvider;
            this.priceListRepository = priceListRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.licenseContainer = licenseContainer;
            this.allergenMapper = allergenMapper;
            this.tagMapper = tagMapper;
        }

        /// <summary>
        /// Builds one entry per price list, including lists with no price for this sale format.
        /// Each role's price is null when the list has none for it, so null means "not priced",
        /// distinct from a price of zero.
        /// </summary>
        private SaleFormatPriceDTO[] GetPrices(Domain.Catalogue.SaleFormat saleFormat)
        {
            // Reads every price list on each call, so the entry count equals the price list count.
            // With two lists where only the first prices Main at 3.50, the result holds two
            // entries: the first has MainPrice 3.50 and null Addin and MenuItem prices, and the
            // second has all three null.
            return priceListRepository.FindAll().Select(pl => new SaleFormatPriceDTO()
            {
                PriceListId = pl.Id,
                PriceListName = pl.Name,
                PriceListTicketType = pl.TicketType,
                MainPrice = pl.HasPrice(saleFormat.Id, CALVILIO.POS.Common.Restaurant.SaleFormatRole.Main)
                    ? pl.GetPrice(saleFormat.Id, CALVILIO.POS.Common.Restaurant.SaleFormatRole.Main)
                    : (decimal?) null,
                AddinPrice = pl.HasPrice(saleFormat.Id, CALVILIO.POS.Common.Restaurant.SaleFormatRole.Addin)
                    ? pl.GetPrice(saleFormat.Id, CALVILIO.POS.Common.Restaurant.SaleFormatRole.Addin)
                    : (decimal?) null,
                MenuItemPrice = pl.HasPrice(saleFormat.Id, CALVILIO.POS.Common.Restaurant.SaleFormatRole.MenuItem)
                    ? pl.GetPrice(saleFormat.Id, CALVILIO.POS.Common.Restaurant.SaleFormatRole.MenuItem)
                    : (decimal?) null,
                SaleFormatId = saleFormat.Id,
                SaleFormatName = saleFormat.Name
            })
                .ToArray();
        }

        /// <summary>
        /// An installation with no licences at all passes the gate, since the throw needs at least
        /// one licence to exist.
        /// </summary>
        protected override AbstractMessage Process(GetProductDetailsInPosRequest request)
        {
            // With licences present but none of them valid any more, the details are refused.
            if (licenseContainer.GetAllLicenses().Any() && !licenseContainer.GetValidLicenses().Any())
                throw new DomainException(Localize.Text(Res.Msg.MSG_EXPIRED_LICENSES));

            // The request's sale format id selects both the product and the sale format whose
            // prices GetPrices collects.
            var saleFormat = saleFormatRepository.FindById(request.SaleFormatId);
            var product = saleFormat.Product;
            // The sale centre is used only to find its warehouse, which decides how the stock rows
            // are split below.
            var warehouseId = saleCenterRepository.FindById(request.SaleCenterId).Warehouse.Id;

            // Stock is read only for products under stock control; the sale centre's warehouse is
            // told apart from the others.
            var stock = product.StockControlMode == CALVILIO.POS.Common.Restaurant.StockControlMode.No
                ? new CurrentStockDTO[0]
                : stockProvider.GetStock(product.Id, Maybe<int>.Empty).ToArray();

            var result = new GetProductDetailsInPosResponse();
            result.Details.ProductId = product.Id;
            result.Details.ProductName = product.Name;
            result.Details.StockControlMode = product.StockControlMode;
            // A product without a data sheet still gets an empty sheet object, so the response
            // field is never null from this path.
            result.Details.DataSheet = productDataSheetProvider.GetDataSheet(product.Id) ?? new ProductDataSheetDTO();
            // With stock rows for warehouses 1, 2 and 3 and a centre warehouse of 2, CurrentStock
            // gets the row for 2 and StockInOtherWarehouses gets 1 and 3. Without stock control
            // both fields are empty arrays.
            result.Details.CurrentStock = stock.Where(x => x.WarehouseId == warehouseId).ToArray();
            result.Details.StockInOtherWarehouses = stock.Where(x => x.WarehouseId != warehouseId).ToArray();
            result.Details.Prices = GetPrices(saleFormat);
            // Tags and allergens are mapped one to one, keeping the product's order.
            result.Details.Tags = product.Tags.Select(x => tagMapper.Map(x)).ToArray();
            result.Details.Allergens = product.Allergens.Select(x => allergenMapper.Map(x)).ToArray();

            return result;
        }
    }
}
