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

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetProductDetailsInPosHandler : AutoCommitMessageHandler<GetProductDetailsInPosRequest>
    {
        private readonly ICurrentStockProvider stockProvider;
        private readonly IProductDataSheetProvider productDataSheetProvider;

        private readonly IPosRepository posRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly LicenseContainer licenseContainer;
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
            var prices = priceListRepository.FindAll().Select(pl => new SaleFormatPriceDTO()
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

            return prices;
        }

        protected override AbstractMessage Process(GetProductDetailsInPosRequest request)
        {
            string stockCurrentWarehouseName;
            decimal stockCurrentCountQuantity;
            bool stockCurrentCountQuantityOnlyUnknown;
            decimal stockCurrentQuantity;

            // The license is refreshed before any data is read. Not_Updated still answers normally
            // with only IsLicenseExpired set; Expired and any other result fail the request.
            var resultLicenseUpdate = licenseContainer.Update();
            switch (resultLicenseUpdate)
            {
                case UpdateLicenseResult.Ok:
                    break;
                case UpdateLicenseResult.Not_Updated:
                    return new GetProductDetailsInPosResponse()
                    {
                        IsLicenseExpired = true
                    };
                case UpdateLicenseResult.Expired:
                    throw new UnexpectedException(UnexpectedErrorCode.ExpiredLicense);
                default:
                    throw new UnexpectedException(UnexpectedErrorCode.RequireLicense);
            }

            var product = posRepository.FindProductById(request.ProductId);

            // Only catalogue Products carry stock control; for any other kind, stock fields stay
            // at null or zero and UnknownStock stays false.
            if (product is Domain.Catalogue.Product productInStock)
            {
                stockCurrentWarehouseName = productInStock.StockControl.WarehouseName;
                
                // Stock actual (cantidad que se informa en el ultimo recuento, o desconocida si no fue contabilizado y todavia no llego a la primer revision

                var currentCounting = stockProvider.GetCurrentCountStock(request.ProductId);
                
                // Quantity from the last count; UnknownStock tells the client the product has not
                // been counted yet, so Quantity alone is not the real stock.
                stockCurrentCountQuantity = currentCounting.Quantity;
                stockCurrentCountQuantityOnlyUnknown = currentCounting.UnknownStock;

                // Stock diferencial (incremento o decremento por documentos de almacena que se registraron despues

                var quantities = stockProvider.GetCurrentDifference(request.WarehouseId, request.ProductId);
                stockCurrentQuantity = quantities.CurrentQuantity;
            }
            else
            {
                stockCurrentWarehouseName = null;
                stockCurrentCountQuantity = 0;
                stockCurrentCountQuantityOnlyUnknown = false;
                stockCurrentQuantity = 0;
            }
            
            // Barcodes and data sheet are read for every product kind, not only stock products.
            var barcodes = posRepository.FindProductBarcodes(request.ProductId);
            var dataSheet = productDataSheetProvider.GetByProduct(request.ProductId);

            // Without a data sheet both texts are empty strings, so the DTO is always present.
            var dataSheetText = string.Empty;
            var monographText = string.Empty;

            if (dataSheet != null)
            {
                dataSheetText = dataSheet.Text;
                monographText = dataSheet.Monograph;
            }
            
            // Product is used below without a null check, so an unknown ProductId fails here.
            Domain.Catalogue.ProductTag[] tags = product.Tags;
            Domain.Catalogue.Allergen[] allergens = product.Allergens;

            var saleFormat = product.GetSaleFormat();

            var result = new GetProductDetailsInPosResponse
            {
                Product = product.MapTo<ProductInPosDTO>(),
                IsLicenseExpired = false,
                UserQuantity = 0,
                StockCurrentWarehouseName = stockCurrentWarehouseName,
                StockCurrentCountQuantity = stockCurrentCountQuantity,
                StockCurrentCountQuantityOnlyUnknown = stockCurrentCountQuantityOnlyUnknown,
                StockCurrentQuantity = stockCurrentQuantity,
                Barcodes = barcodes,
                DataSheet = new ProductDataSheetDTO()
                {
                    Text = dataSheetText,
                    Monograph = monographText
                },
                Tags = tags.Select(x => tagMapper.Map(x)).ToArray(),
                Allergens = allergens.Select(x => allergenMapper.Map(x)).ToArray(),
                SaleFormat = saleFormat.MapTo<SaleFormatDTO>()
            };

            // Prices are computed for the product's current sale format only.
            result.SaleFormatPrice = GetPrices(saleFormat);
            
            return result;
        }
    }
}
