/*
 * A barcode value with its color and size; a fresh one has an empty value and new ColorDTO and
 * SizeDTO objects.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class ProductBarcodeDTO
{
    public ProductBarcodeDTO()
    {
        Value = string.Empty;
        Color = new ColorDTO();
        Size = new SizeDTO();
    }

    public string Value { get; set; }

    public ColorDTO Color { get; set; }

    public SizeDTO Size { get; set; }
}
