/*
 * Copies a style's text, background color and image id into a DTO unchanged, without loading the
 * image or translating the text.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class StyleToStyleDTOMapper : IMapper<Style, StyleDTO>
{
    public StyleDTO Map(Style source)
    {
        return new StyleDTO
        {
            Text = source.Text,
            BackColor = source.BackColor,
            ImageId = source.ImageId
        };
    }
}
