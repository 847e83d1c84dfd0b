/*
 * Pairs a menu id and name with the roles offered when selling it; Roles starts as an empty array.
 */
using CALVILIO.POS.Bus.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable // Disable all warnings

public class MenuForSaleDTO
{
    public int MenuId { get; set; }
    public string MenuName { get; set; }
    public MenuRoleDTO[] Roles { get; set; }

    public MenuForSaleDTO()
    {
        MenuId = 0;
        MenuName = "";
        Roles = new MenuRoleDTO[0];
    }
}
