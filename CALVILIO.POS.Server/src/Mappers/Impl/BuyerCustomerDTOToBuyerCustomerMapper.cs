/*
 * Builds the domain BuyerCustomer from its DTO, converting the address through the injected
 * address mapper.
 */
using System.Diagnostics.CodeAnalysis;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class BuyerCustomerDTOToBuyerCustomerMapper(IMapper<AddressDTO, Address> mapper)
    : IMapper<BuyerCustomerDTO, BuyerCustomer>
{
    public BuyerCustomer Map([DisallowNull] BuyerCustomerDTO source)
    {
        // The constructor arguments are positional, with FiscalName before BusinessName.
        // Reordering them would silently swap the values wherever the parameter types match.
        return new BuyerCustomer(source.Id, source.Cif, source.FiscalName,
            source.BusinessName, source.DiscountRate, source.ApplySurcharge, source.CountryCode,
            mapper.Map(source.Address));
    }
}
