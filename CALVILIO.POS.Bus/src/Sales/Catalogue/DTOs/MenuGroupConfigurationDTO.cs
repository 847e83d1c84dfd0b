/*
 * Describes one group in a menu configuration: its name, the item category it draws from, a
 * maximum item count and a priority, all defaulting to zero or empty.
 */
using CALVILIO.POS.Bus.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable // Disable all warnings

public class MenuGroupConfigurationDTO
{
    public string GroupName { get; set; }
    public int ItemsCategoryId { get; set; }
    public string ItemsCategoryName { get; set; }
    public int MaxItems { get; set; }
    public int Priority { get; set; }

    public MenuGroupConfigurationDTO()
    {
        GroupName = "";
        ItemsCategoryId = 0;
        ItemsCategoryName = "";
        MaxItems = 0;
        Priority = 0;
    }
}
