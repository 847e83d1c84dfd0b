/*
 * Builds the sale view of a menu by copying its id and name and turning each group into a role
 * through the injected role mapper, keeping the groups' order.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class MenuToMenuForSaleDTOMapper : IMapper<Menu, MenuForSaleDTO>
{
    private readonly IMapper<MenuGroup, MenuRoleDTO> roleMapper;

    public MenuToMenuForSaleDTOMapper(IMapper<MenuGroup, MenuRoleDTO> roleMapper)
    {
        this.roleMapper = roleMapper;
    }

    public MenuForSaleDTO Map(Menu source)
    {
        var result = new MenuForSaleDTO
        {
            MenuId = source.Id,
            MenuName = source.Name,
            Roles = source.Groups.Select(x => roleMapper.Map(x)).ToArray()
        };

        return result;
    }
}
