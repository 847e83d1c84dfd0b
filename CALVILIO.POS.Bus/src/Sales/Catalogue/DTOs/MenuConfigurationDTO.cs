/*
 * Holds a menu's id, sale format id, name and its configured groups, with the group array starting
 * empty rather than null.
 */
using CALVILIO.POS.Bus.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable // Disable all warnings

public class MenuConfigurationDTO
{
    public int MenuId { get; set; }
    public int MenuSaleFormatId { get; set; }
    public string MenuName { get; set; }
    public MenuGroupConfigurationDTO[] MenuGroups { get; set; }

    public MenuConfigurationDTO()
    {
        MenuId = 0;
        MenuSaleFormatId = 0;
        MenuName = "";
        MenuGroups = new MenuGroupConfigurationDTO[0];
    }
}
