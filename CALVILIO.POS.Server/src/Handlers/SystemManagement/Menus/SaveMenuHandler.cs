/*
 * Creates or updates a menu from a MenuForEditionDTO. Process first gets the menu's base sale
 * format: it loads the format for a non-zero id, or creates and saves a new Menu and its base
 * format for id 0. It then applies the DTO to the menu, the format, every price list, the data
 * sheet, the extra textual info and the stored translations. Finally it registers a Menu_Save
 * audit event. Every later step works through that one SaleFormat and reaches the menu through its
 * Product.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.DBTranslationKeys;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Menus;

public class
    SaveMenuHandler : AutoCommitMessageHandler<SaveMenuRequest>
{
    private readonly IProductRepository productRepository;
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IAuditEventDAO auditory;
    private readonly IPriceListRepository priceListRepository;
    private readonly IFamilyRepository familyRepository;
    private readonly ICategoryRepository categoryRepository;
    private readonly IVatRepository vatRepository;
    private readonly IStyleService styleService;
    private readonly IPreparationOrderRepository preparationOrderRepository;
    private readonly IProductDataSheetRepository dataSheetRepository;
    private readonly IProductDataSheetService dataSheetService;
    private readonly IDigitalMenuItemTextualInfoService textualInfoService;
    private readonly IProductTagRepository tagRepository;
    private readonly ITranslatableStringDAO translatableStringDAO;
    private readonly IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory;

    public SaveMenuHandler(IProductRepository productRepository
      , ISaleFormatRepository saleFormatRepository
      , IAuditEventDAO auditory
      , IPriceListRepository priceListRepository
      , IFamilyRepository familyRepository
      , ICategoryRepository categoryRepository
      , IVatRepository vatRepository
      , IStyleService styleService
      , IPreparationOrderRepository preparationOrderRepository
      , IProductDataSheetRepository dataSheetRepository
      , IProductDataSheetService dataSheetService
      , IDigitalMenuItemTextualInfoService textualInfoService
      , IProductTagRepository tagRepository
      , ITranslatableStringDAO translatableStringDAO
      , IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory) {
        this.productRepository = productRepository;
        this.preparationOrderRepository = preparationOrderRepository;
        this.dataSheetRepository = dataSheetRepository;
        this.dataSheetService = dataSheetService;
        this.textualInfoService = textualInfoService;
        this.tagRepository = tagRepository;
        this.translatableStringDAO = translatableStringDAO;
        this.storageAndBarcodeSettingsFactory = storageAndBarcodeSettingsFactory;
        this.styleService = styleService;
        this.saleFormatRepository = saleFormatRepository;
        this.auditory = auditory;
        this.priceListRepository = priceListRepository;
        this.familyRepository = familyRepository;
        this.categoryRepository = categoryRepository;
        this.vatRepository = vatRepository;
    }

    /// <summary>
    /// The order matters. UpdateMenu rebuilds the menu's groups before UpdateTranslations walks
    /// them by index, and the product and format ids used for prices and translation keys come from
    /// the objects GetMenuBaseFormat returned.
    /// </summary>
    protected override AbstractMessage Process(SaveMenuRequest request) {
        var baseFormat = GetMenuBaseFormat(request.Data);
        UpdateMenu(baseFormat, request.Data);
        UpdateSaleFormat(baseFormat, request.Data);
        UpdatePrices(baseFormat, request.Data);
        UpdateDataSheet(baseFormat.Product, request.Data.DataSheet);
        textualInfoService.Synchronize(baseFormat.Product.As<Menu>(), 
            request.Data.ExtraInfo.Name, request.Data.ExtraInfo.Text);
        UpdateTranslations(baseFormat, request.Data);
        auditory.Register(Audit.Event(AuditEventType.Menu_Save, request)
            .Text(Msg.MSG_MENU_SAVED, Audit.String(baseFormat.Product))
            .Details(Audit.Details(baseFormat.Product.As<Menu>(), baseFormat)));

        return new SaveMenuResponse();
    }

    /// <summary>
    /// Saves each translatable DTO field under a key built from the product id, the sale format id
    /// or a group index. Each key gets a callback that writes the resolved value back onto the
    /// domain object. The document-text and preparation-text callbacks each pass the other field's
    /// current value, so setting one text keeps the other.
    /// </summary>
    private void UpdateTranslations(SaleFormat saleFormat
      , Bus.SystemManagement.DTOs.MenuForEditionDTO dto) {
        translatableStringDAO.Save(
            ProductName(saleFormat.Product.Id), dto.Name,
            value => saleFormat.Product.Name = value.Trim());
        styleService.Synchronize(SaleFormatStyleText(saleFormat.Id),
            dto.Style, saleFormat.Style);
        translatableStringDAO.Save(SaleFormatName(saleFormat.Id),
            dto.Name, name => saleFormat.SetName(name));
        translatableStringDAO.Save(SaleFormatDocumentText(saleFormat.Id),
            dto.DocumentText, 
            documentText => saleFormat.SetPresentationText(
                documentText, saleFormat.PreparationText));
        translatableStringDAO.Save(SaleFormatPreparationText(saleFormat.Id), 
            dto.PreparationText,
            preparationText => saleFormat.SetPresentationText(
                saleFormat.DocumentText, preparationText));
        // The menu's groups are paired with dto.Groups by position. UpdateMenu built them from
        // dto.Groups in the same order, so index i names the same group on both sides.
        var menuGroups = saleFormat.Product.As<Menu>().Groups.ToArray();

        for (var i = 0; i < menuGroups.Length; i++) {
            translatableStringDAO.Save(MenuGroupName(
                saleFormat.Product.Id, i), dto.Groups[i].Name,
                value => menuGroups[i].SetName(value));
        }
    }

    /// <summary>
    /// For a non-zero id, asserts that the menu has exactly one sale format and that it is the base
    /// one, then returns that format. For id 0, it creates a Menu named by the DTO name's default
    /// value, saves it, and then creates and saves its base format.
    /// </summary>
    private SaleFormat GetMenuBaseFormat(
        Bus.SystemManagement.DTOs.MenuForEditionDTO dto) {
        if (dto.Id != 0) {
            var menu = productRepository.FindMenuById(dto.Id);
            var formats = saleFormatRepository.FindByProduct(menu);

            CALVILIO.Common.DBC.Check.Assert(
                formats.Count() == 1 && formats.Single().IsBase,
                "Todo menú debería tener un único formato y ser el formato base");

            return formats.Single();
        }

        var product = new Menu(dto.Name.DefaultValue);
        productRepository.Save(product);
        var baseFormat = SaleFormat.Base(product);
        saleFormatRepository.Save(baseFormat);

        return baseFormat;
    }

    /// <summary>
    /// Overwrites the menu's settings from the DTO. Barcodes are trimmed before going to the
    /// storage settings factory, a null family clears the family, and the groups are rebuilt from
    /// scratch on every save.
    /// </summary>
    private void UpdateMenu(SaleFormat baseFormat,
      Bus.SystemManagement.DTOs.MenuForEditionDTO dto) {
        var menu = (Menu)baseFormat.Product;

        menu.SetStorageAndBarcodeSettings(
            storageAndBarcodeSettingsFactory.Create(menu, dto.Barcodes.Select(
                    x => new ProductBarcode(x.Trim())).ToArray()));
        // For example, " 123 " becomes "123", and null becomes "".
        menu.PriceLookUpCode = (dto.PriceLookUpCode ?? "").Trim();
        menu.UseAsDirectSale = dto.UseAsDirectSale;
        menu.Vat = vatRepository.FindById(dto.Vat.Id);
        menu.Family = dto.Family == null
            ? null
            : familyRepository.FindById(dto.Family.Id);
        menu.Tag = dto.Tag;
        menu.HasRestrictedAvailability = dto.HasRestrictedAvailability;
        // Categories the repository does not find are dropped. For example, ids 3, 7 and 9, where
        // FindById returns null for 7, leave categories 3 and 9.
        var categories = dto.Categories
            .Select(x => categoryRepository.FindById(x.Id))
            .Where(x => x != null).ToArray();
        menu.SetCategories(categories);
        UpdateTags(dto, menu);
        var groups = dto.Groups
            .Select(x => new MenuGroup(x.Name.DefaultValue.Trim(),
                FindPreparationOrder(x.PreparationOrder), x.MaxItems,
                categoryRepository.FindById(x.ItemsCategory.Id)))
            .ToArray();
        menu.SetGroups(groups);
    }

    /// <summary>
    /// Names the base format with the DTO name's default value, sets the saleable-as-main flag with
    /// the second Saleable argument fixed to false, and sets both presentation texts from their
    /// default values before syncing the style.
    /// </summary>
    private void UpdateSaleFormat(SaleFormat baseFormat,
      Bus.SystemManagement.DTOs.MenuForEditionDTO dto) {
        baseFormat.SetName(dto.Name.DefaultValue)
            .Saleable(dto.SaleableAsMain, false)
            .SetPresentationText(dto.DocumentText.DefaultValue, 
                dto.PreparationText.DefaultValue);
        styleService.Synchronize(SaleFormatStyleText(baseFormat.Id), dto.Style,
            baseFormat.Style);
    }

    /// <summary>
    /// Sets one price per price list, matched in data.Prices by price-list id. Single throws when a
    /// list has no matching entry or has more than one, so the DTO must carry exactly one price per
    /// price list. Only the main price is given, with null and zero for the other two Prices
    /// values, plus an optional specific VAT id.
    /// </summary>
    private void UpdatePrices(SaleFormat baseFormat,
      Bus.SystemManagement.DTOs.MenuForEditionDTO data) {
        foreach (var priceList in priceListRepository.FindAll()) {
            var dtoPrice = data.Prices.Single(x =>
                x.PriceListId == priceList.Id);

            priceList.SetPrice(baseFormat.Id,
                baseFormat.AvgCostPrice,
                new Prices(dtoPrice.MainPrice, null, decimal.Zero),
                dtoPrice.SpecificVat?.Id);
        }
    }

    /// <summary>
    /// Replaces the menu's tags with the ones the tag repository returns for the DTO's tag ids.
    /// </summary>
    private void UpdateTags(
        Bus.SystemManagement.DTOs.MenuForEditionDTO data, Menu menu) {
        var tags = tagRepository.FindByIds(
            data.Tags.Select(x => x.Id).ToArray());
        menu.SetTags(tags);
    }

    /// <summary>
    /// Loads the product's data sheet, or builds a new one for the product when none is found. It
    /// copies the DTO into the sheet through the data sheet service and then saves it, so a data
    /// sheet is saved on every menu save.
    /// </summary>
    private void UpdateDataSheet(ProductBase product,
        Bus.SystemManagement.DTOs.ProductDataSheetForEditionDTO dataSheet) {
        var toMap = dataSheetRepository.FindByProduct(product.Id)
            ?? new ProductDataSheet("", System.Guid.Empty, product);
        dataSheetService.Synchronize(dataSheet, toMap);
        dataSheetRepository.Save(toMap);
    }

    private PreparationOrder FindPreparationOrder(Bus.Sales.Restaurant.DTOs.PreparationOrderDTO x)
    {
        return preparationOrderRepository.FindById(x.Id);
    }
}
