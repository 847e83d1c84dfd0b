/*
 * Builds the price-editing row for one sale format, listing its price across every stored price
 * list.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;


namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SaleFormatToProductPriceForEditionMapper : IMapper<SaleFormat, ProductPriceForEditionDTO>
    {
        private readonly IPriceListMapper mapper;
        private readonly IPriceListRepository repository;

        public SaleFormatToProductPriceForEditionMapper(IPriceListRepository repository, IPriceListMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public ProductPriceForEditionDTO Map(SaleFormat source)
        {
            return new ProductPriceForEditionDTO
                       {
                           SaleFormatId = source.Id,
                           Family = source.Product.Family == null ? "" : source.Product.Family.Name,
                           SaleFormatName = source.Name,
                           Prices = mapper.Map(repository.FindAll(), source.Id),
                           CategorySummary = source.Product.CategorySummary
                       };
        }
    }
}
