/*
 * Builds a BuyerCustomerDTO from the domain buyer by copying each field. The address goes through
 * the injected mapper, which is the reverse of the DTO-to-buyer mapper.
 */
using System.Diagnostics.CodeAnalysis;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class BuyerCustomerToBuyerCustomerDTOMapper(IMapper<Address, AddressDTO> mapper)
    : IMapper<BuyerCustomer, BuyerCustomerDTO>
{
    public BuyerCustomerDTO Map([DisallowNull] BuyerCustomer source)
    {
        return new BuyerCustomerDTO
        {
            Id = source.Id,
            Cif = source.Cif,
            BusinessName = source.BusinessName,
            FiscalName = source.FiscalName,
            DiscountRate = source.DiscountRate,
            Address = mapper.Map(source.Address),
            ApplySurcharge = source.ApplySurcharge,
            CountryCode = source.CountryCode
        };
    }
}
