/*
 * Converts an Address to its DTO with every part trimmed. A null address yields an empty DTO
 * rather than null, so callers always get an object. A non-null address still needs all four parts
 * non-null, because Trim is called on each.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class AddressToAddressDTOMapper : IMapper<Address, AddressDTO>
    {
        public AddressDTO Map(Address source)
        {
            return source != null
                       ? new AddressDTO
                             {
                                 City = source.City.Trim(),
                                 Region = source.Region.Trim(),
                                 Street = source.Street.Trim(),
                                 ZipCode = source.ZipCode.Trim()
                             }
                       : new AddressDTO();
        }
    }
}
