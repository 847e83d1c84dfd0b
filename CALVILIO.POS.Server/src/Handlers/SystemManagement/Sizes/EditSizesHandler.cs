/*
 * Builds the data for the size editing screen: every stored size mapped to its edition DTO and
 * sorted by Priority. Alongside it goes the list of language codes for which a size name
 * translation exists. The language list comes from the translation entry of one fixed size name
 * key, and only the codes are kept.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Sizes
{
    public class EditSizesHandler : AutoCommitMessageHandler<EditSizesRequest>
    {
        private readonly IMapper<Size, SizeForEditionDTO> mapper;
        private readonly ISizeRepository sizeRepository;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public EditSizesHandler(IMapper<Size, SizeForEditionDTO> mapper, ISizeRepository sizeRepository,
            ITranslatableStringDAO translatableStringDAO)
        {
            this.mapper = mapper;
            this.sizeRepository = sizeRepository;
            this.translatableStringDAO = translatableStringDAO;
        }

        protected override AbstractMessage Process(EditSizesRequest request)
        {
            // This query is deferred, so the repository is read and the mapping runs only when
            // ToArray is called while the response is built.
            var dtos =
                sizeRepository.FindAll()
                    .OrderBy(size => size.Priority)
                    .Select(mapper.Map);
            // The key SizeName(0) is loaded with an empty default. Only the language codes of its
            // translations are used, and the texts are discarded.
            var availableLanguages = translatableStringDAO
                .Load(DBTranslationKeys.SizeName(0), "").Translations
                .Select(x => x.LanguageCode).ToArray();

            return new EditSizesResponse
            {
                Data = new SizesForEditionDTO
                {
                    Sizes = dtos.ToArray(),
                    AvailableLanguageCodes = availableLanguages
                }
            };
        }
    }
}
