/*
 * Builds the edit form for a color, replacing its plain name with the translatable-string record.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class ColorToColorForEditionDTOMapper: IMapper<Color, ColorForEditionDTO>
{
    /// <summary>
    /// Store that holds per-language texts.
    /// </summary>
    private readonly ITranslatableStringDAO translatableStringDAO;

    public ColorToColorForEditionDTOMapper(ITranslatableStringDAO translatableStringDAO)
    {
        this.translatableStringDAO = translatableStringDAO;
    }

    /// <summary>
    /// The name is loaded under a key derived from the color id, with the entity's current name
    /// passed along with the key.
    /// </summary>
    public ColorForEditionDTO Map(Color source)
    {
        return new ColorForEditionDTO
        {
            Id = source.Id,
            Name = translatableStringDAO.Load(DBTranslationKeys.ColorName(source.Id), source.Name),
            Value = source.Value
        };
    }
}
