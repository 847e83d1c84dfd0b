/*
 * Prepares a style for an edit form: the text is loaded as a translatable string under the
 * caller's key, and the image id is replaced by the stored image's bytes.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class StyleToStyleForEditionDTOMapper(
    IImageDAO dao,
    ITranslatableStringDAO translatableStringDAO)
    : IStyleMapper
{
    public StyleForEditionDTO Map(string key, Style source)
    {
        // A missing image yields an empty content array rather than null.
        var imageDTO = dao.FindById(source.ImageId);
        return new StyleForEditionDTO
        {
            BackColor = source.BackColor,
            Text = translatableStringDAO.Load(key, source.Text),
            ImageContent = imageDTO == null ? [] : imageDTO.Content
        };
    }
}
