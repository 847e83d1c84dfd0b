/*
 * Turns a menu group into a sale-time role by copying its name, item limit and preparation order
 * id, and by mapping its items category through the injected product-group mapper.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class MenuGroupToMenuRoleDTOMapper : IMapper<MenuGroup, MenuRoleDTO>
{
    private readonly IMapper<IProductGroup, ProductGroupForSaleDTO> mapper;

    public MenuGroupToMenuRoleDTOMapper(IMapper<IProductGroup, ProductGroupForSaleDTO> mapper)
    {
        this.mapper = mapper;
    }

    public MenuRoleDTO Map(MenuGroup source)
    {
        return new MenuRoleDTO()
        {
            Name = source.Name,
            MaxItems = source.MaxItems,
            PreparationOrderId = source.PreparationOrder.Id,
            Style = new StyleDTO { Text = source.Name, BackColor = System.Drawing.Color.White, ImageId = Guid.Empty },
            Category = mapper.Map(source.ItemsCategory)
        };
    }
}
