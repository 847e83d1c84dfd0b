/*
 * Maps a sale format to the short entry used when assigning it to a key: its id, its name and its
 * product's family name.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductToSaleFormatForKeyDTOMapper : IMapper<SaleFormat, SaleFormatForKeyDTO>
    {
        public SaleFormatForKeyDTO Map(SaleFormat source)
        {
            // A product without a family yields an empty family name.
            return new SaleFormatForKeyDTO()
            {
                Id = source.Id,
                Name = source.Name,
                FamilyName = source.Product.Family != null ? source.Product.Family.Name : ""
            };
        }
    }
}
