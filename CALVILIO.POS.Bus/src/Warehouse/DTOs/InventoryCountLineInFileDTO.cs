/*
 * One count row in file form, where ProductId starts null while Barcode, Description and
 * ActualStock start empty or at zero.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class InventoryCountLineInFileDTO
    {
        public InventoryCountLineInFileDTO()
        {
            ProductId = null;
            Barcode = "";
            ActualStock = 0;
            Description = "";
        }
        public int? ProductId { get; set; }
        public string Description { get; set; }
        public string Barcode { get; set; }
        public decimal ActualStock { get; set; }
    }
}
