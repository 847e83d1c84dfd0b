/*
 * Builds domain SupplierDetails from its DTO. Id, fiscal name, Cif and the surcharge and
 * hide-prices flags pass straight to the constructor, and only the address goes through the
 * injected mapper.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class SupplierDetailsDTOToSupplierDetailsMapper(
    IMapper<AddressDTO, Address> mapper) 
    : IMapper<SupplierDetailsDTO,SupplierDetails>
{
    public SupplierDetails Map(SupplierDetailsDTO source)
    {
        return new SupplierDetails(source.Id,
            source.FiscalName,
            source.Cif,
            mapper.Map(source.Address),
            source.ApplySurcharge,
            source.HidePrices);
    }
}
