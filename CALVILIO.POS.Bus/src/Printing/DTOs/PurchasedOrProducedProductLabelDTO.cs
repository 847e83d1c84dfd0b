/*
 * Label data for a purchased or produced product, combining ProductId, name and Quantity with a
 * LotInDocumentDTO, a SizeDTO and a ColorDTO. Unlike ProductLabelDTO, size and color are objects,
 * and the constructor creates all three objects so none starts null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class PurchasedOrProducedProductLabelDTO
    {
        public PurchasedOrProducedProductLabelDTO()
        {
            ProductId = 0;
            Quantity = 0;
            Lot = new LotInDocumentDTO();
            ProductName = "";
            Size = new SizeDTO();
            Color = new ColorDTO();
        }
        
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int Quantity { get; set; }
        public LotInDocumentDTO Lot { get; set; }
        public SizeDTO Size { get; set; }
        public ColorDTO Color { get; set; }
    }
}
