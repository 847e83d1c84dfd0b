/*
 * Turns special prices into edit rows that show each price's customer. Customers are fetched in
 * one repository call, and their fiscal names are then matched to the rows in memory.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class ArrayOfCustomerSpecialPriceToArrayOfCustomerSpecialPriceForSaleFormatEditionDTOMapper(
    ICustomerRepository customerRepository)
    : IMapper<CustomerSpecialPrice[], CustomerSpecialPriceForSaleFormatEditionDTO[]>
{
    public CustomerSpecialPriceForSaleFormatEditionDTO[] Map([DisallowNull] CustomerSpecialPrice[] source)
    {
        // Ids are deduplicated only for the lookup, and the result still has one row per source
        // entry, in source order.
        var ids = source.Select(s => s.CustomerId).Distinct().ToArray();
        var customers = customerRepository.FindByIds(ids);
        // First throws InvalidOperationException when the repository returns no customer for a
        // row's CustomerId.
        return source.Select(c => new CustomerSpecialPriceForSaleFormatEditionDTO
        {
            Main = c.Main,
            MenuItem = c.MenuItem,
            Addin = c.Addin,
            CustomerId = c.CustomerId,
            CustomerName = customers.First(x => x.Id == c.CustomerId).FiscalName
        }).ToArray();
    }
}
