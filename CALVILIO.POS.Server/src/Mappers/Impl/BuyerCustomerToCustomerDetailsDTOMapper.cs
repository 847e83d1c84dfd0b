/*
 * Builds full customer details for a ticket's buyer. Identity, fiscal and address data come from
 * the BuyerCustomer itself. Notes, type, account code, price list, card, parent, telephone and
 * country code come from the stored Customer found by the buyer's id.
 */
using System.Diagnostics.CodeAnalysis;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class BuyerCustomerToCustomerDetailsDTOMapper(ICustomerRepository repository,
    IMapper<Address, AddressDTO> addressMapper,
    IMapper<CustomerType, CustomerTypeInListDTO> typeMapper)
    : IMapper<BuyerCustomer, CustomerDetailsDTO>
{
    public CustomerDetailsDTO Map([DisallowNull] BuyerCustomer source)
    {
        // When no stored customer has this id, a fresh Customer() supplies the stored-side fields.
        // Its defaults are what the DTO receives.
        var customer = repository.FindById(source.Id) ?? new Customer();
        // A missing price list becomes an empty string, and a missing parent customer becomes id
        // 0. CountryCode is taken from the stored customer rather than from source.
        return new CustomerDetailsDTO
        {
            Id = source.Id,
            FiscalName = source.FiscalName,
            BusinessName = source.BusinessName,
            Cif = source.Cif,
            Address = addressMapper.Map(source.Address),
            ApplySurcharge = source.ApplySurcharge,
            DiscountRate = source.DiscountRate,
            Notes = customer.Notes,
            ShowNotes = customer.ShowNotes,
            Type = typeMapper.Map(customer.Type),
            AccountCode = customer.AccountCode,
            PriceList = customer.PriceList == null ? "" : customer.PriceList.Name,
            CardNumber = customer.CardNumber,
            ParentCustomerId = customer.ParentCustomer != null ? customer.ParentCustomer.Id : 0,
            Telephone = customer.Telephone,
            CountryCode = customer.CountryCode
        };
    }
}
