/*
 * One product recognised from a barcode with optional quantity, size and color.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable

public class ParsedBarcodeProductDTO
{
    public ProductForSaleDTO Product { get; set; }

    public decimal? Quantity { get; set; }

    public SizeDTO Size { get; set; }

    public ColorDTO Color { get; set; }

    public ParsedBarcodeProductDTO()
    {
        Product = new ProductForSaleDTO();
        // A null quantity keeps a barcode that carried no quantity distinct from an explicit zero.
        Quantity = null;
        Size = new SizeDTO();
        Color = new ColorDTO();
    }
}
