/*
 * Produces a menu's configuration: its id, name and sale format id, plus one entry per group with
 * the group's name, item limit and items category.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class MenuToMenuConfigurationDTOMapper : IMapper<Menu, MenuConfigurationDTO>
{
    private readonly ISaleFormatRepository saleFormatRepository;

    public MenuToMenuConfigurationDTOMapper(ISaleFormatRepository saleFormatRepository)
    {
        this.saleFormatRepository = saleFormatRepository;
    }

    public MenuConfigurationDTO Map(Menu source)
    {
        // Single() throws unless the repository returns exactly one sale format for this menu.
        var saleFormat = saleFormatRepository.FindByProduct(source).Single();

        return new MenuConfigurationDTO
        {
            MenuId = source.Id,
            MenuName = source.Name,
            MenuSaleFormatId = saleFormat.Id,
            MenuGroups = source.Groups.Select((x, idx) => new MenuGroupConfigurationDTO
            {
                GroupName = x.Name,
                ItemsCategoryId = x.ItemsCategory.Id,
                ItemsCategoryName = x.ItemsCategory.Name,
                MaxItems = x.MaxItems,
                Priority = idx
            }).ToArray()
        };
    }
}
