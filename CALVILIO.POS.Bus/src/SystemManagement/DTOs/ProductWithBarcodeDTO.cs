/*
 * Pairs a product's id and name with a single barcode string. Both strings start empty, not null,
 * and Id starts at 0.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    // Producto con su código de barras principal
    public class ProductWithBarcodeDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        
        public ProductWithBarcodeDTO()
        {
            Id = 0;
            Name = "";
            Barcode = "";
        }
    }
}
