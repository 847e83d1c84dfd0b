/*
 * Maps a product group into the DTO used at the point of sale. The style goes through the injected
 * style mapper, and the group's concrete kind becomes a ProductGroupType value.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services.Impl;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductGroupToProductGroupForSaleDTOMapper(IMapper<Style, StyleDTO> styleMapper) : IMapper<IProductGroup, ProductGroupForSaleDTO>
    {
        public ProductGroupForSaleDTO Map(IProductGroup source)
        {
            return new ProductGroupForSaleDTO()
            {
                Id = source.Id,
                Style = styleMapper.Map(source.Style),
                Type = GetTypeFrom(source)
            };
        }

        /// <summary>
        /// The type checks run in order, and the first match wins. Any other IProductGroup
        /// implementation throws an ArgumentException whose message includes its runtime type, so a
        /// new group kind needs its own branch here.
        /// </summary>
        private static ProductGroupType GetTypeFrom(IProductGroup source)
        {
            if (source is Family) return ProductGroupType.Family;
            if (source is Category) return ProductGroupType.Category;
            if (source is ProductForDirectSale) return ProductGroupType.ProductForDirectSale;
            throw new ArgumentException("No sé como obtener el tipo de {0}".FormatWith(source.GetType()));
        }
    }
}
