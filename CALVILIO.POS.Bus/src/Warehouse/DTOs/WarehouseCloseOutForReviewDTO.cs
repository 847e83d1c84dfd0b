/*
 * A close-out prepared for review. The warehouse is held as a name string, and the detail lines
 * start as an empty array.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class WarehouseCloseOutForReviewDTO : IWithIdentity
{
    public WarehouseCloseOutForReviewDTO()
    {
        Id = 0;
        Date = DateTime.Now;
        Warehouse = "";
        Lines = new WarehouseCloseOutLineDetailsDTO[0];
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    public string Warehouse { get; set; }
    public WarehouseCloseOutLineDetailsDTO[] Lines { get; set; }
}
