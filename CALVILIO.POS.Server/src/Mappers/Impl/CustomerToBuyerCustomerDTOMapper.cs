/*
 * Copies a customer's identity, fiscal and billing fields into the buyer DTO used on tickets,
 * handing only the address to the injected address mapper.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomerToBuyerCustomerDTOMapper : IMapper<Customer, BuyerCustomerDTO>
    {
        private readonly IMapper<Address, AddressDTO> mapper;

        public CustomerToBuyerCustomerDTOMapper(IMapper<Address, AddressDTO> mapper)
        {
            this.mapper = mapper;
        }

        public BuyerCustomerDTO Map(Customer source)
        {
            // DiscountRate is copied unscaled, unlike the edition DTO, which multiplies it by 100.
            return new BuyerCustomerDTO
                {
                    Id = source.Id,
                    Address = mapper.Map(source.Address),
                    BusinessName = source.BusinessName,
                    Cif = source.Cif,
                    DiscountRate = source.DiscountRate,
                    FiscalName = source.FiscalName,
                    ApplySurcharge = source.ApplySurcharge,
                    CountryCode = source.CountryCode
                };
        }
    }
}
