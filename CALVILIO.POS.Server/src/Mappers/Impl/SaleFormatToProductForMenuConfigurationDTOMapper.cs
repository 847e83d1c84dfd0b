/*
 * Presents a sale format as a product entry for menu configuration, using the product's identity
 * and the format's style.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SaleFormatToProductForMenuConfigurationDTOMapper : IMapper<SaleFormat, ProductForMenuConfigurationDTO>
    {
        private readonly IMapper<Style, StyleDTO> styleMapper;

        public SaleFormatToProductForMenuConfigurationDTOMapper(IMapper<Style, StyleDTO> styleMapper)
        {
            this.styleMapper = styleMapper;
        }

        public ProductForMenuConfigurationDTO Map(SaleFormat saleFormat)
        {
            return new ProductForMenuConfigurationDTO
                       {
                           Id = saleFormat.Product.Id,
                           Name = saleFormat.Product.Name,
                           Style = styleMapper.Map(saleFormat.Style)
                       };
        }
    }
}
