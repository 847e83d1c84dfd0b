/*
 * Detail widget for warehouse stock value: a summary plus three arrays for major groups, pending
 * purchase orders and products under minimum stock.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class WarehouseStockValueDetailsWidgetDTO
    {
        public WarehouseStockValueDetailsWidgetDTO()
        {
            // Summary is pre-created, and all three arrays start with zero length, so every member
            // can be read without a null check unless reassigned.
            Summary = new WarehouseStockValueWidgetDTO();
            MajorGroups = new MajorGroupStockValueDTO[0];
            PendingOrders = new PendingPurchaseOrderDTO[0];
            ProductsUnderMinStock = new ProductStockDTO[0];
        }
        public WarehouseStockValueWidgetDTO Summary { get; set; }
        public MajorGroupStockValueDTO[] MajorGroups { get; set; }
        public PendingPurchaseOrderDTO[] PendingOrders { get; set; }
        public ProductStockDTO[] ProductsUnderMinStock { get; set; }
    }
}
