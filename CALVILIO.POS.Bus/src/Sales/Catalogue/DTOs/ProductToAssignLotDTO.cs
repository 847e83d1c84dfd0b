/*
 * Identifies a product by id, name and sale format id; it is the element type of the
 * unassigned-products list on ticket lines.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

public class ProductToAssignLotDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int SaleFormatId { get; set; }

    public ProductToAssignLotDTO()
    {
        Id = 0;
        Name = "";
        SaleFormatId = 0;
    }
}
