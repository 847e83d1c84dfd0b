/*
 * Treats the color list from the editor as the full replacement for what is stored. Each DTO is
 * matched by Id to an existing color or becomes a new Color; it is then saved, gets its translated
 * name and takes its array position as Priority. Any stored color left unmatched is deleted, but
 * only after the movement check shared with CanDeleteColorsHandler. Everything runs in one
 * auto-commit unit of work.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Colors;

using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

/// <summary>
/// Handler for save colors
/// </summary>
public class SaveColorsHandler : AutoCommitMessageHandler<SaveColorsRequest>
{
    private readonly IColorRepository colorRepository;
    private readonly IAuditEventDAO audit;
    private readonly ISizeAndColorDAO sizeAndColorDAO;
    private readonly ITranslatableStringDAO translatableStringDAO;

    public SaveColorsHandler(
        IColorRepository colorRepository,
        IAuditEventDAO audit,
        ISizeAndColorDAO sizeAndColorDAO,
        ITranslatableStringDAO translatableStringDAO)
    {
        this.colorRepository = colorRepository;
        this.audit = audit;
        this.sizeAndColorDAO = sizeAndColorDAO;
        this.translatableStringDAO = translatableStringDAO;
    }

    protected override AbstractMessage Process(SaveColorsRequest request)
    {
        var existingColors = this.colorRepository.FindAll();

        Update(request.Data.Colors, existingColors);

        return new SaveColorsResponse();
    }

    /// <summary>
    /// Update or create the colors
    /// </summary>
    /// <param name="colors">Colors DTO</param>
    /// <param name="existingColors">Colors currently stored</param>
    private void Update(ColorForEditionDTO[] colors, IList<Color> existingColors)
    {
        // Array order defines Priority: with three DTOs, the one at index 2 gets Priority 2, and a
        // new color is also constructed with index 2. An Id matching no stored color creates a
        // Color from the trimmed default name and the DTO value.
        var updatedColors = colors.Select((s, index) =>
        {
            var color = existingColors.SingleOrDefault(x => x.Id == s.Id) ?? new Color(s.Name.DefaultValue.Trim(), index, s.Value);
            // Saved before the translations, so that a new color has the Id of its translation key.
            this.colorRepository.Save(color);

            // The callback receives the saved name text and writes it, trimmed, into color.Name.
            this.translatableStringDAO.Save(DBTranslationKeys.ColorName(color.Id), s.Name, x => color.Name = x.Trim());
            color.Priority = index;
            color.Value = s.Value;

            return color;
        }).ToArray();

        // A stored color survives only if it appears among updatedColors. Every stored color that
        // no DTO Id matched is checked and then deleted.
        existingColors.Where(d => !updatedColors.Contains(d))
                     .Each(x =>
                     {
                         // The Check.Assert message names the color when it has a movement or
                         // barcode.
                         Check.Assert(CanDeleteColorsHandler.CanDeleteColor(this.sizeAndColorDAO, x.Id),
                             $"No se puede eliminar el color {x.Name} porque tiene un movimiento o código de barras");

                         this.colorRepository.Delete(x);
                     });
    }
}
