/*
 * Turns a text element of an ESC/POS template into a TemplateElementDTO, copying its text and its
 * bold, underline, double-height and double-width flags and tagging it as
 * TemplateElementType.Text.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class TextElementToTemplateElementDTOMapper : IMapper<TextElement, TemplateElementDTO>
    {
        public TemplateElementDTO Map(TextElement source)
        {
            // ImageData is set to an empty string rather than left at its default.
            return new TemplateElementDTO
                       {
                           Bold = source.Format.Bold,
                           DoubleHeight = source.Format.DoubleHeight,
                           DoubleWidth = source.Format.DoubleWidth,
                           ImageData = "",
                           Text = source.Text,
                           Type = TemplateElementType.Text,
                           Underlined = source.Format.Underlined
                       };
        }
    }
}
