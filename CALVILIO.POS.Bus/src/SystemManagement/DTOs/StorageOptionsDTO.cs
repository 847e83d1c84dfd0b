
/*
 * Describes how a product is stored in one warehouse: location text, minimum, maximum and current
 * stock as decimals, and the size and color the stock applies to. The class itself does not check
 * that MinStock stays at or below MaxStock.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class StorageOptionsDTO
{
    public StorageOptionsDTO()
    {
        Warehouse = new WarehouseInListDTO();
        Location = string.Empty;
        MinStock = 0;
        MaxStock = 0;
        CurrentStock = 0;
        Size = new SizeDTO();
        Color = new ColorDTO();
    }
    public WarehouseInListDTO  Warehouse { get; set; }
    public string Location { get; set; }
    public decimal MinStock { get; set; }
    public decimal MaxStock { get; set; }
    public decimal CurrentStock { get; set; }
    public SizeDTO Size { get; set; }
    public ColorDTO Color { get; set; }
}
