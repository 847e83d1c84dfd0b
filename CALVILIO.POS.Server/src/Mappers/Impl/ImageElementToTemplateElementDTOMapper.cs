using CALVILIO.POS.Domain.Printing.EscPos.Elements;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Maps an ESC/POS image element to a template element of type Image. Only the image data is
    /// copied; the text-formatting flags are all false and Text is empty, because they do not apply
    /// to an image.
    /// </summary>
    public class ImageElementToTemplateElementDTOMapper : IMapper<ImageElement, CALVILIO.POS.Bus.SystemManagement.DTOs.TemplateElementDTO>
    {
        public CALVILIO.POS.Bus.SystemManagement.DTOs.TemplateElementDTO Map(ImageElement source)
        {
            return new CALVILIO.POS.Bus.SystemManagement.DTOs.TemplateElementDTO
            {
                Bold = false,
                DoubleHeight = false,
                DoubleWidth = false,
                Underlined = false,
                Text = "",
                ImageData = source.ImageData,
                Type = CALVILIO.POS.Bus.SystemManagement.DTOs.TemplateElementType.Image
            };
        }
    }
}
