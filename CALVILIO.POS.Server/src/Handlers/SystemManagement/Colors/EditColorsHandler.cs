/*
 * Loads every color for the editing screen, mapped to edit DTOs in ascending Priority order. It
 * also returns the language codes the client may offer translations in. Those codes come from the
 * translations returned for the color-name key built with 0, not from any listed color. The color
 * mapping is deferred until ToArray fills the response, still inside the auto-commit handler's
 * unit of work.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Colors;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

/// <summary>
/// Handler for edit colors
/// </summary>
public class EditColorsHandler : AutoCommitMessageHandler<EditColorsRequest>
{
    private readonly IMapper<Domain.Catalogue.Color, ColorForEditionDTO> mapper;
    private readonly IColorRepository colorRepository;
    private readonly ITranslatableStringDAO translatableStringDAO;

    public EditColorsHandler(IMapper<Domain.Catalogue.Color, ColorForEditionDTO> mapper, IColorRepository colorRepository, ITranslatableStringDAO translatableStringDAO)
    {
        this.mapper = mapper;
        this.colorRepository = colorRepository;
        this.translatableStringDAO = translatableStringDAO;
    }

    protected override AbstractMessage Process(EditColorsRequest request)
    {
        var colors = this.colorRepository.FindAll().OrderBy(size => size.Priority).Select(this.mapper.Map);
        // ToArray fixes the codes at once. Each translation contributes its LanguageCode in the
        // order the DAO returns them, so a key with three translations yields three codes.
        string[] availableLanguageCodes = this.translatableStringDAO.Load(DBTranslationKeys.ColorName(0), "")
                                                                    .Translations.Select(x => x.LanguageCode)
                                                                    .ToArray();
        return new EditColorsResponse
        {
            Data = new ColorsForEditionDTO()
            {
                Colors = colors.ToArray(),
                AvailableLanguageCodes = availableLanguageCodes,
            }
        };
    }
}
