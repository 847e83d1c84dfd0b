/*
 * Copies a color's id, name, value and priority one-to-one into its transfer object.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class ColorToColorDTOMapper: IMapper<Color, ColorDTO>
{
    public ColorDTO Map(Color source)
    {
        return new ColorDTO
        {
            Id = source.Id,
            Name = source.Name,
            Value = source.Value,
            Priority = source.Priority
        };
    }
}
