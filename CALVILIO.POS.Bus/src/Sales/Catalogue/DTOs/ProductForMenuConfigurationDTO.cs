/*
 * Minimal product view for menu configuration with only id, name and style; it overrides no
 * Equals, so instances compare by reference.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable // Disable all warnings

public class ProductForMenuConfigurationDTO : IStylableDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public StyleDTO Style { get; set; }

    public ProductForMenuConfigurationDTO()
    {
        Id = 0;
        Name = "";
        Style = new StyleDTO();
    }
}
