/*
 * The editable data sheet: the same text, image id and image bytes, without a product id; all
 * start empty, never null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class ProductDataSheetForEditionDTO
{
    public ProductDataSheetForEditionDTO()
    {
        Text = string.Empty;
        ImageId = Guid.Empty;
        ImageContent = Array.Empty<byte>();
    }

    public string Text { get; set; }

    public Guid ImageId { get; set; }

    public byte[] ImageContent { get; set; }
}
