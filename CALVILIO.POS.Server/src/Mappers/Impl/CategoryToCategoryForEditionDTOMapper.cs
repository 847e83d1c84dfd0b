/*
 * Assembles the category edit form. It combines the category's own fields with selection lists
 * read from repositories: all POS groups, sale centers, parent categories and known tags. It also
 * adds the translated name, the style, the data sheet, the digital menu extra info and the
 * products grouped under the category. Each Map call queries several repositories, and a missing
 * data sheet or extra info is replaced by a default object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CategoryToCategoryForEditionDTOMapper(
    IStyleMapper styleMapper,
    IMapper<ProductInListDTO, ProductInGroupDTO> productInListMapper,
    IMapper<PosGroup, PosGroupInListDTO> posGroupMapper,
    IPosGroupRepository posGroupRepository,
    ICategoryRepository categoryRepository,
    IMapper<Category, CategoryInListDTO> categoryMapper,
    IMapper<DigitalMenuItemTextualInfo, DigitalMenuItemExtraInfoForEditionDTO> extraInfoMapper,
    IDigitalMenuItemTextualInfoRepository textualInfoRepository,
    ITranslatableStringDAO translatableStringDAO,
    IWebAdminRepository webAdminRepository,
    ISaleCenterRepository saleCenterRepository,
    IMapper<SaleCenter, SaleCenterInListDTO> saleCenterMapper,
    IMapper<CategoryDataSheet, CategoryDataSheetForEditionDTO> categoryDataSheetMapper,
    ICategoryDataSheetRepository dataSheetRepository,
    IProductLoader productLoader)
    : IMapper<Category, CategoryForEditionDTO>
{
    public CategoryForEditionDTO Map([DisallowNull] Category source)
    {
        var posGroups = posGroupRepository.FindAll().Select(posGroupMapper.Map).ToArray();
        // With no stored sheet, a placeholder using Guid.Empty keeps the data sheet mapper call
        // below unconditional.
        var dataSheet = dataSheetRepository.FindByCategory(source.Id) ?? new CategoryDataSheet(Guid.Empty, source);
        // With exactly one POS group, the category is treated as valid for all. For example,
        // ValidForAllPosGroups false with a single group yields true and an empty ValidPosGroups
        // list. With zero groups, only the stored flag counts.
        var validForAllPosGroups = source.ValidForAllPosGroups || posGroups.Length == 1;
        // When valid for all, the specific list is sent empty instead of listing every group.
        var validPosGroups = validForAllPosGroups ?
            [] :
            source.ValidPosGroups.Select(posGroupMapper.Map).ToArray();
        var saleCenters = saleCenterRepository.FindAll().Select(saleCenterMapper.Map).ToArray();
        // Same rule as for POS groups: a single existing sale center forces validForAllSaleCenters
        // to true, and validSaleCenters is then empty.
        var validForAllSaleCenters = source.ValidForAllSaleCenters || saleCenters.Length == 1;
        var validSaleCenters = validForAllSaleCenters ?
            [] :
            source.ValidSaleCenters.Select(saleCenterMapper.Map).ToArray();
        var existingTags = GetExistingTags();
        // Missing textual info becomes an empty DigitalMenuItemTextualInfo, so extraInfoMapper
        // always receives an object.
        var extraInfo = textualInfoRepository.FindBy(source) ?? new DigitalMenuItemTextualInfo();
        // Products are looked up by the category's name, not its id.
        var existingProductsInGroup = productLoader.FindInGroupByCategoryName(source.Name).ToArray();

        // ExistingParentCategories leaves out this category itself. Schedules are copied field by
        // field into CategoryScheduleDTO in source order.
        return new CategoryForEditionDTO
        {
            Id = source.Id,
            Name = translatableStringDAO.Load(DBTranslationKeys.CategoryName(source.Id), source.Name),
            Products = existingProductsInGroup,
            Style = styleMapper.Map(DBTranslationKeys.CategoryStyleText(source.Id), source.Style),
            ShowInPos = source.ShowInPos,
            ShowInMenuConfiguration = source.ShowInMenuConfiguration,
            ExistingPosGroups = posGroups,
            ValidPosGroups = validPosGroups,
            ValidForAllPosGroups = validForAllPosGroups,
            Tags = source.Tags,
            ExistingTags = existingTags,
            ParentCategory = categoryMapper.Map(source.ParentCategory),
            ExistingParentCategories = categoryRepository.FindParents()
                .Where(x=>x.Id != source.Id).Select(categoryMapper.Map).ToArray(),
            ExtraInfo = extraInfoMapper.Map(extraInfo),
            ValidForAllSaleCenters = validForAllSaleCenters,
            ValidSaleCenters = validSaleCenters,
            ExistingSaleCenters = saleCenters,
            CategoryDataSheet=categoryDataSheetMapper.Map(dataSheet),
            Schedules = source.Schedules.Select(x => new CategoryScheduleDTO
            {
                StartTime = x.StartTime,
                EndTime = x.EndTime,
                Monday = x.Monday,
                Tuesday = x.Tuesday,
                Wednesday = x.Wednesday,
                Thursday = x.Thursday,
                Friday = x.Friday,
                Saturday = x.Saturday,
                Sunday = x.Sunday
            }).ToArray()
        };
    }

    /// <summary>
    /// Collects every tag in use, so the form can offer them as choices. The pool is the tags on
    /// all categories plus the seven category-tag lists in the web admin settings. Distinct uses
    /// the default string comparer, so "Bar" from a category and "Bar" from MenusCategoryTags
    /// appear once, but "bar" and "Bar" are both kept.
    /// </summary>
    private string[] GetExistingTags()
    {
        // The web admin settings are read once here and reused for all seven tag lists.
        var webAdmin = webAdminRepository.Get();

        return categoryRepository.FindAll().SelectMany(c => c.Tags)
            .Concat(webAdmin.InventoryCountsCategoryTags)
            .Concat(webAdmin.MenusCategoryTags)
            .Concat(webAdmin.PredefinedNotesCategoryTags)
            .Concat(webAdmin.ReportsCategoryTags)
            .Concat(webAdmin.RestocksCategoryTags)
            .Concat(webAdmin.PurchaseOrdersCategoryTags)
            .Concat(webAdmin.StockTransfersCategoryTags)
            .Distinct().ToArray();
    }
}
