/*
 * Flattens a customer into a read-only details DTO. Address and customer type go through their
 * injected mappers, while related entities are reduced to plain values.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomerToCustomerDetailsDTOMapper : IMapper<Customer, CustomerDetailsDTO>
    {
        private readonly IMapper<Address, AddressDTO> mapper;
        private readonly IMapper<CustomerType, CustomerTypeInListDTO> typeMapper;

        public CustomerToCustomerDetailsDTOMapper(IMapper<Address, AddressDTO> mapper, IMapper<CustomerType, CustomerTypeInListDTO> typeMapper)
        {
            this.mapper = mapper;
            this.typeMapper = typeMapper;
        }

        public CustomerDetailsDTO Map(Customer source)
        {
            // A customer without a price list gets an empty string rather than null. One without a
            // parent customer gets ParentCustomerId 0, so consumers must treat 0 as meaning no
            // parent. DiscountRate is passed through as a rate, not a percentage.
            return new CustomerDetailsDTO
                {
                    Id = source.Id,
                    Address = mapper.Map(source.Address),
                    BusinessName = source.BusinessName,
                    Cif = source.Cif,
                    DiscountRate = source.DiscountRate,
                    FiscalName = source.FiscalName,
                    ApplySurcharge = source.ApplySurcharge,
                    Type = typeMapper.Map(source.Type),
                    Notes = source.Notes,
                    ShowNotes = source.ShowNotes,
                    AccountCode = source.AccountCode,
                    PriceList = source.PriceList == null ? "" : source.PriceList.Name,
                    CardNumber = source.CardNumber,
                    ParentCustomerId =  source.ParentCustomer != null ? source.ParentCustomer.Id : 0,
                    Telephone = source.Telephone,
                    CountryCode = source.CountryCode
                };
        }
    }
}
