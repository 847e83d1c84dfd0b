/*
 * Loads the digital menu resources for the editing screen from three sources. The stored entity
 * supplies the reference language, the configured languages and the translations. The language
 * converter supplies every language that could be added. The smart menu service supplies the texts
 * that need translating.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.SmartMenu;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenuResources
{
    public class GetDigitalMenuResourcesHandler : AutoCommitMessageHandler<GetDigitalMenuResourcesRequest>
    {
        private readonly ISmartMenuService _smartMenuService;
        private readonly IDigitalMenuResourcesRepository _resourcesRepository;
        private readonly ILanguageNameConverter _languageNameConverter;

        public GetDigitalMenuResourcesHandler(IDigitalMenuResourcesRepository resourcesRepository, ILanguageNameConverter languageNameConverter, ISmartMenuService smartMenuService, IDigitalMenuRepository menuRepository)
        {
            _resourcesRepository = resourcesRepository;
            _languageNameConverter = languageNameConverter;
            _smartMenuService = smartMenuService;
        }

        protected override AbstractMessage Process(GetDigitalMenuResourcesRequest request)
        {
            Domain.Catalogue.DigitalMenuResources resource = _resourcesRepository.Get();
            return new GetDigitalMenuResourcesResponse{Data = GetResources(resource)};
        }

        private DigitalMenuResourcesForEditionDTO GetResources(Domain.Catalogue.DigitalMenuResources resource)
        {
            string[] favoriteCodes = {"es", "en", "fr", "de", "it", "pt", "ca", "eu"};
            // The favourite codes come first in their listed order, followed by every other code
            // from the converter. Except drops the favourites from that second part so none
            // appears twice, and each code gets its display name.
            LanguageDTO[] existingLanguages = favoriteCodes.Concat(_languageNameConverter.GetAllLanguagesCodes().Except(favoriteCodes)).Select(code => new LanguageDTO {Code = code, Name = _languageNameConverter.GetName(code)}).ToArray();
            // These are the languages already held in the resources, in the entity's own order.
            // GetItems uses that same order for each row's translations, so the two arrays line up
            // by index.
            var languages = resource.GetLanguageCodes().Select(code => new LanguageDTO { Code = code, Name = _languageNameConverter.GetName(code) }).ToArray();
            // The texts come from the smart menu service, not from the stored items, so the rows
            // are exactly the extracted texts and each one shows whatever Translate returns for
            // it.
            IEnumerable<string> textsToTranslate = GetTextsToTranslate();
            var items = resource.GetItems(textsToTranslate);
            return new DigitalMenuResourcesForEditionDTO
                       {
                           ReferenceLanguageCode = resource.ReferenceLanguageCode,
                           ExistingLanguages = existingLanguages,
                           Languages = languages,
                           Items = items
                       };
        }

        private IEnumerable<string> GetTextsToTranslate()
        {
            return _smartMenuService.ExtractAllResources().ToArray();
        }
    }
}
