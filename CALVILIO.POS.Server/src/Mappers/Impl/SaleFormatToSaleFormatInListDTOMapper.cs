/*
 * Flattens a sale format and its product into a list row; the product must have a family, since
 * its name is read without a null check.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SaleFormatToSaleFormatInListDTOMapper : IMapper<SaleFormat, SaleFormatInListDTO>
    {
        public SaleFormatInListDTO Map(SaleFormat source)
        {
            return new SaleFormatInListDTO()
                       {
                           FamilyName = source.Product.Family.Name,
                           Id = source.Id,
                           Name = source.Name,
                           ProductId = source.Product.Id,
                           ProductName = source.Product.Name,
                           CategorySummary = source.Product.CategorySummary
                       };
        }
    }
}
