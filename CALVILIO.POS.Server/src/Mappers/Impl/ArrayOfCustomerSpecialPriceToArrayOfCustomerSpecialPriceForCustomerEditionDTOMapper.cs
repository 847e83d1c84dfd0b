/*
 * Turns a customer's special prices into edit rows with product and family names, loading each
 * distinct sale format once through the product loader. The result has one row per sale format the
 * loader returns, in the loader's order. Prices come from the first source entry with that id.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class ArrayOfCustomerSpecialPriceToArrayOfCustomerSpecialPriceForCustomerEditionDTOMapper(
    IProductLoader productLoader)
    : IMapper<CustomerSpecialPrice[], CustomerSpecialPriceForCustomerEditionDTO[]>
{
    public CustomerSpecialPriceForCustomerEditionDTO[] Map([DisallowNull] CustomerSpecialPrice[] source)
    {
        // Duplicate ids are removed, so two prices for the same sale format cause a single lookup
        // and a single row.
        var ids = source.Select(s => s.SaleFormatId).Distinct().ToArray();
        var saleFormats = productLoader.FindSaleFormatByIds(ids);
        // First throws InvalidOperationException if the loader returns a sale format whose id has
        // no entry in source.
        return saleFormats.Select(sf => new CustomerSpecialPriceForCustomerEditionDTO
        {
            SaleFormatId = sf.Id,
            ProductName = sf.Name,
            FamilyName = sf.FamilyName,
            Main = source.First(s => s.SaleFormatId == sf.Id).Main,
            MenuItem = source.First(s => s.SaleFormatId == sf.Id).MenuItem,
            Addin = source.First(s => s.SaleFormatId == sf.Id).Addin,
        }).ToArray();
    }
}
