/*
 * Builds the edition form for web admin settings. It copies the admin's own values and adds
 * choices gathered from elsewhere: every available language as a code and name pair, and the set
 * of tags found across all categories. Each per-purpose tag collection is copied into its own
 * array. The selected language and the language list both go through the same code-to-name
 * conversion, so their names match.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class WebAdminToWebAdminForEditionDTOMapper :
        IMapper<WebAdmin, WebAdminForEditionDTO>
    {
        #region Implementation of IMapper<WebAdmin,WebAdminForEditionDTO>
        private readonly ILanguageProvider languageProvider;
        private readonly ILanguageNameConverter languageNameConverter;
        /// <summary>
        /// Read on every Map call to collect the tags offered for selection.
        /// </summary>
        private readonly ICategoryRepository categoryRepository;

        public WebAdminToWebAdminForEditionDTOMapper(ILanguageProvider languageProvider, 
            ILanguageNameConverter languageNameConverter, ICategoryRepository categoryRepository)
        {
            this.languageProvider = languageProvider;
            this.languageNameConverter = languageNameConverter;
            this.categoryRepository = categoryRepository;
        }

        public WebAdminForEditionDTO Map(WebAdmin source)
        {
            // The source's own LanguageCode is mapped separately, so it appears in Language even
            // if it is not among these codes.
            IEnumerable<string> codes = languageProvider.GetAvailableLanguageCodes();
            // Loads every category on each call and merges their tags. Distinct removes tags
            // shared by categories; for example, {drinks, bar} and {bar} give drinks and bar once
            // each.
            string[] availableCategoryTags = categoryRepository.FindAll().SelectMany(c => c.Tags).Distinct().ToArray();
            return new WebAdminForEditionDTO
            {
                Id = source.Id,
                Language = MapLanguageCode(source.LanguageCode),
                ExistingLanguages = codes.Select(MapLanguageCode).ToArray(),
                LogoImageData = source.LogoImageData,
                ExistingCategoryTags = availableCategoryTags,
                InventoryCountsCategoryTags = source.InventoryCountsCategoryTags.ToArray(),
                ReportsCategoryTags = source.ReportsCategoryTags.ToArray(),
                MenusCategoryTags = source.MenusCategoryTags.ToArray(),
                RestockCategoryTags = source.RestocksCategoryTags.ToArray(),
                PredefinedNotesCategoryTags = source.PredefinedNotesCategoryTags.ToArray(),
                PurchaseOrdersCategoryTags = source.PurchaseOrdersCategoryTags.ToArray(),
                StockTransfersCategoryTags = source.StockTransfersCategoryTags.ToArray(),
                MaxProductsInProductList = source.MaxProductsInProductList,
                IncludePricesInProductList = source.IncludePricesInProductList
            };
        }

        /// <summary>
        /// Each call asks the converter for the display name, once for the selected language and
        /// once per available code.
        /// </summary>
        private LanguageDTO MapLanguageCode(string code)
        {
            return new LanguageDTO { Code = code, Name = languageNameConverter.GetName(code) };
        }

        #endregion
    }
}
