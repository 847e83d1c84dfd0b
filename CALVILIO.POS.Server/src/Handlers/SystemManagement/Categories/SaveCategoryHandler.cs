/*
 * Persists a category edited on the client. Process builds or loads the Category from the DTO,
 * makes the requested products the category's full product set and saves it. It then synchronizes
 * the style, the digital menu texts and the translated name, flushes the session, saves the data
 * sheet and writes an audit event. The keys for the style text and the name are derived from the
 * category id, so those steps follow the save.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

public class SaveCategoryHandler : AutoCommitMessageHandler<SaveCategoryRequest>
{
    private readonly ICategoryRepository repository;
    private readonly IAuditEventDAO auditory;
    private readonly IProductRepository productRepository;
    private readonly IStyleService styleService;
    private readonly IPosGroupRepository posGroupRepository;
    private readonly ICategoryRepository categoryRepository;
    private readonly IDigitalMenuItemTextualInfoService digitalMenuTextualInfoService;
    private readonly ITranslatableStringDAO translatableStringDAO;
    private readonly ISaleCenterRepository saleCenterRepository;
    private readonly ICategoryDataSheetRepository dataSheetRepository;
    private readonly ICategoryDataSheetService dataSheetService;

    public SaveCategoryHandler(ICategoryRepository repository, IAuditEventDAO auditory,
        IProductRepository productRepository, IStyleService styleService,
        IPosGroupRepository posGroupRepository, ICategoryRepository categoryRepository,
        IDigitalMenuItemTextualInfoService digitalMenuTextualInfoService, ITranslatableStringDAO translatableStringDAO,
        ISaleCenterRepository saleCenterRepository,
        ICategoryDataSheetRepository dataSheetRepository, ICategoryDataSheetService dataSheetService)
    {
        this.repository = repository;
        this.styleService = styleService;
        this.posGroupRepository = posGroupRepository;
        this.categoryRepository = categoryRepository;
        this.digitalMenuTextualInfoService = digitalMenuTextualInfoService;
        this.translatableStringDAO = translatableStringDAO;
        this.saleCenterRepository = saleCenterRepository;
        this.dataSheetRepository = dataSheetRepository;
        this.dataSheetService = dataSheetService;
        this.productRepository = productRepository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(SaveCategoryRequest request)
    {
        Category data = this.GetCategory(request.Data);

        // Detaches the category from every product that now holds it. After the loop below, the
        // request's product list alone defines membership, and a product absent from the list
        // loses the category.
        foreach (var product in this.productRepository.FindByCategory(data))
        {
            product.RemoveCategory(data);
        }

        // products is a deferred query: it loads each product here and runs again when the audit
        // details enumerate it below.
        var products = request.Data.Products.Select(p => this.productRepository.Load(p.Id));
        foreach (ProductBase product in products)
        {
            product.AddCategory(data);
        }

        this.repository.Save(data);

        this.styleService.Synchronize(DBTranslationKeys.CategoryStyleText(data.Id), request.Data.Style, data.Style);

        this.digitalMenuTextualInfoService.Synchronize(data, request.Data.ExtraInfo.Name, request.Data.ExtraInfo.Text);

        // The callback writes the trimmed value into the category's name.
        this.translatableStringDAO.Save(DBTranslationKeys.CategoryName(data.Id), request.Data.Name, value => data.Name = value.Trim());
        // Pushes pending changes to the database before the data sheet lookup, which queries by
        // category id.
        UnitOfWork.CurrentSession.Flush();

        CategoryDataSheet dataSheet = this.GetDataSheet(data, request.Data.CategoryDataSheet);
        this.dataSheetRepository.Save(dataSheet);

        this.auditory.Register(Audit.Event(AuditEventType.Category_Save, request)
            .Text(Res.Msg.MSG_CATEGORY_SAVED, Audit.String(data))
            .Details(Audit.Details(data, products)));
        return new SaveCategoryResponse();
    }

    /// <summary>
    /// An Id of 0 means a new category. Any other id loads the stored category, whose settings are
    /// then overwritten from the DTO.
    /// </summary>
    private Category GetCategory(CategoryForEditionDTO dto)
    {
        Category category = dto.Id == 0 ? new Category() : this.repository.FindById(dto.Id);

        category.ShowInPos = dto.ShowInPos;
        category.ShowInMenuConfiguration = dto.ShowInMenuConfiguration;


        // A parent id of 0 sets Category.Null rather than a null reference.
        category.ParentCategory = dto.ParentCategory.Id != 0 ? this.categoryRepository.FindById(dto.ParentCategory.Id) : Category.Null;

        // Ids with no matching pos group are dropped by the null filter. Clearing before adding
        // makes the list a replacement, not a merge. The all-groups flag is set separately from
        // the list.
        PosGroup[] validPosGroups = dto.ValidPosGroups.Select(x => this.posGroupRepository.FindById(x.Id)).Where(x => x != null).ToArray();
        category.ValidForAllPosGroups = dto.ValidForAllPosGroups;
        category.ClearPosGroups();
        category.AddPosGroups(validPosGroups);

        // Sale centers follow the same rule as pos groups: missing ids are dropped, and the list
        // is cleared before the new ones are added.
        SaleCenter[] validSaleCenters = dto.ValidSaleCenters.Select(x => this.saleCenterRepository.FindById(x.Id)).Where(x => x != null).ToArray();
        category.ValidForAllSaleCenters = dto.ValidForAllSaleCenters;
        category.ClearSaleCenters();
        category.AddSaleCenters(validSaleCenters);

        category.SetTags(dto.Tags);
        // Each schedule DTO is copied field by field into a new Schedule: the start and end time
        // plus one flag per weekday.
        category.SetSchedules(dto.Schedules.Select(x => new Schedule
        {
            StartTime = x.StartTime,
            EndTime = x.EndTime,
            Monday = x.Monday,
            Tuesday = x.Tuesday,
            Wednesday = x.Wednesday,
            Thursday = x.Thursday,
            Friday = x.Friday,
            Saturday = x.Saturday,
            Sunday = x.Sunday,
        }));

        return category;
    }

    private CategoryDataSheet GetDataSheet(Category category, CategoryDataSheetForEditionDTO dataSheet)
    {
        // Reuses the category's existing data sheet or creates a new one bound to the category,
        // then lets the service copy the DTO's values into it.
        CategoryDataSheet categoryDataSheet = this.dataSheetRepository.FindByCategory(category.Id) ?? new CategoryDataSheet(Guid.Empty, category);
        this.dataSheetService.Synchronize(dataSheet, categoryDataSheet);
        return categoryDataSheet;
    }
}
