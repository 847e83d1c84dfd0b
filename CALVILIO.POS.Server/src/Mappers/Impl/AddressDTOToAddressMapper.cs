/*
 * Builds an Address from a DTO with each part trimmed; a null part makes Trim throw, so all four
 * must be set.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class AddressDTOToAddressMapper : IMapper<AddressDTO, Address>
    {
        public Address Map(AddressDTO source)
        {
            return new Address(source.Street.Trim(), source.City.Trim(), source.Region.Trim(), source.ZipCode.Trim());
        }
    }
}
