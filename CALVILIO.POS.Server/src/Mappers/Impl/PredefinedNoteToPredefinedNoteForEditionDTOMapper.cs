/*
 * Builds the edit-screen DTO for a predefined note. The note text is loaded through the
 * translatable string DAO under a key derived from the note id, with the stored text passed
 * alongside. The style goes through the style mapper under its own id-based key. The groups the
 * note is valid for, and every family and category in the repositories, are converted by the same
 * product-group mapper, so the editor receives both the current selection and the full list of
 * choices.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PredefinedNoteToPredefinedNoteForEditionDTOMapper : IMapper<PredefinedNote, PredefinedNoteForEditionDTO>
    {
        /// <summary>
        /// Converts both families and categories, so the valid and existing group arrays share one
        /// DTO shape.
        /// </summary>
        private readonly IMapper<IProductGroup, ProductGroupDTO> productGroupMapper;
        private readonly IFamilyRepository familyRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly IStyleMapper styleMapper;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public PredefinedNoteToPredefinedNoteForEditionDTOMapper(IMapper<IProductGroup, ProductGroupDTO> productGroupMapper, IFamilyRepository familyRepository, ICategoryRepository categoryRepository, IStyleMapper styleMapper, ITranslatableStringDAO translatableStringDAO)
        {
            this.productGroupMapper = productGroupMapper;
            this.categoryRepository = categoryRepository;
            this.styleMapper = styleMapper;
            this.translatableStringDAO = translatableStringDAO;
            this.familyRepository = familyRepository;
        }


        public PredefinedNoteForEditionDTO Map(PredefinedNote source)
        {
            // Families come first, then categories, cast to IProductGroup; ExistingProductGroups
            // keeps this order. Both repositories are queried on every Map call.
            var productGroups = familyRepository.FindAll().Concat<IProductGroup>(categoryRepository.FindAll());

            return new PredefinedNoteForEditionDTO
                       {
                           Id = source.Id,
                           Text = translatableStringDAO.Load(DBTranslationKeys.PredefinedNoteText(source.Id), source.Text),
                           Priority = source.Priority,
                           ValidForAllGroups = source.ValidForAllGroups,
                           ValidProductGroups = source.ValidGroups.Select(x => productGroupMapper.Map(x)).ToArray(),
                           ExistingProductGroups = productGroups.Select(x => productGroupMapper.Map(x)).ToArray(),
                           Style = styleMapper.Map(DBTranslationKeys.PredefinedNoteStyleText(source.Id), source.Style),
                           ShowInPos = source.ShowInPos,
                           ShowInDigitalMenu = source.ShowInDigitalMenu
                       };
        }
    }
}
