/*
 * Assembles everything the menu editor needs: the menu's own values, translated texts, and full
 * lists of families, categories, enabled VATs, preparation orders and tags to choose from. Map
 * first resolves the sale format, because prices, style and the preparation and document texts
 * depend on that format's id. MapGroup maps each group together with its position, and GetPrices
 * builds one price row per price list. When no data sheet, textual info or sale format is stored,
 * a new default is mapped instead.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class MenuToMenuForEditionDTOMapper : IMapper<Menu, MenuForEditionDTO>
{
    private readonly IFamilyRepository familyRepository;
    private readonly ICategoryRepository categoryRepository;
    private readonly IVatRepository vatRepository;
    private readonly IPriceListRepository priceListRepository;
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IProductDataSheetRepository dataSheetRepository;
    private readonly ITranslatableStringDAO translatableStringDAO;
    private readonly IStyleMapper styleMapper;
    private readonly IMapper<Category, CategoryInListDTO> categoryMapper;
    private readonly IMapper<Family, FamilyInListDTO> familyMapper;
    private readonly IMapper<Vat, VatDTO> vatMapper;
    private readonly IMapper<Domain.Ordering.PreparationOrder, Bus.Sales.Restaurant.DTOs.PreparationOrderDTO> preparationOrderMapper;
    private readonly IMapper<ProductDataSheet, ProductDataSheetForEditionDTO> dataSheetMapper;
    private readonly IMapper<DigitalMenuItemTextualInfo, DigitalMenuItemExtraInfoForEditionDTO> extraInfoMapper;
    private readonly IDigitalMenuItemTextualInfoRepository textualInfoRepository;
    private readonly IProductTagRepository tagRepository;
    private readonly IMapper<ProductTag, ProductTagInListDTO> tagMapper;
    private readonly IPreparationOrderRepository preparationOrderRepository;

    public MenuToMenuForEditionDTOMapper(IFamilyRepository familyRepository, ICategoryRepository categoryRepository,
            IVatRepository vatRepository, IPriceListRepository priceListRepository,
            ISaleFormatRepository saleFormatRepository, IStyleMapper styleMapper,
            IMapper<Category, CategoryInListDTO> categoryMapper, IMapper<Family, FamilyInListDTO> familyMapper,
            IMapper<Vat, VatDTO> vatMapper, IPreparationOrderRepository preparationOrderRepository,
            IMapper<Domain.Ordering.PreparationOrder, Bus.Sales.Restaurant.DTOs.PreparationOrderDTO> preparationOrderMapper,
            IMapper<ProductDataSheet, ProductDataSheetForEditionDTO> dataSheetMapper,
            IProductDataSheetRepository dataSheetRepository,
            IMapper<DigitalMenuItemTextualInfo, DigitalMenuItemExtraInfoForEditionDTO> extraInfoMapper,
            IDigitalMenuItemTextualInfoRepository textualInfoRepository,
            IProductTagRepository tagRepository, IMapper<ProductTag, ProductTagInListDTO> tagMapper,
            ITranslatableStringDAO translatableStringDAO)
    {
        this.familyRepository = familyRepository;
        this.preparationOrderMapper = preparationOrderMapper;
        this.dataSheetMapper = dataSheetMapper;
        this.dataSheetRepository = dataSheetRepository;
        this.extraInfoMapper = extraInfoMapper;
        this.textualInfoRepository = textualInfoRepository;
        this.tagRepository = tagRepository;
        this.tagMapper = tagMapper;
        this.translatableStringDAO = translatableStringDAO;
        this.preparationOrderRepository = preparationOrderRepository;
        this.categoryRepository = categoryRepository;
        this.vatRepository = vatRepository;
        this.priceListRepository = priceListRepository;
        this.saleFormatRepository = saleFormatRepository;
        this.styleMapper = styleMapper;
        this.categoryMapper = categoryMapper;
        this.familyMapper = familyMapper;
        this.vatMapper = vatMapper;
    }

    /// <summary>
    /// On each call this queries the sale format, category, data sheet, textual info, tag, VAT,
    /// family, preparation order and price list repositories, and nothing is cached between calls.
    /// </summary>
    public MenuForEditionDTO Map(Menu source)
    {
        // This is resolved first because SaleableAsMain, the prices, the style and the preparation
        // and document texts all come from this format.
        var saleFormat = GetSaleFormat(source);
        var categories = categoryRepository.FindAll().Select(c => categoryMapper.Map(c)).ToArray();
        // When the menu has no stored data sheet, a new one tied to this menu is mapped instead,
        // so DataSheet is never built from null.
        var dataSheet = dataSheetRepository.FindByProduct(source.Id) ?? new ProductDataSheet("", Guid.Empty, source);
        // In the same way, a new default textual info object is mapped when none is stored for the
        // menu.
        var textualInfo = textualInfoRepository.FindBy(source) ?? new DigitalMenuItemTextualInfo();
        var tags = tagRepository.FindAll().Select(tagMapper.Map).ToArray();
        // All tags go to ExistingTags and the menu's own tags go to Tags, so the editor can show
        // which entries in the full list are checked.
        var checkTags = source.Tags.Select(tagMapper.Map).ToArray();
        // This list is kept unfiltered. ExistingVats shows only enabled VATs, but GetPrices
        // searches this full list, so a price list's specific VAT is still found when it is
        // disabled.
        var vats = vatRepository.FindAll();

        return new MenuForEditionDTO
        {
            Id = source.Id,
            Name = translatableStringDAO.Load(DBTranslationKeys.ProductName(source.Id), source.Name),
            Barcodes = source.GetRegularBarcodes().Select(x => x.Value).ToArray(),
            BarcodeSummary = source.BarcodeSummary,
            PriceLookUpCode = source.PriceLookUpCode,
            UseAsDirectSale = source.UseAsDirectSale,
            SaleableAsMain = saleFormat.SaleableAsMain,
            Groups = source.Groups.Select((group, index) => MapGroup(source.Id, index, group)).ToArray(),
            Vat = vatMapper.Map(source.Vat),
            ExistingVats = vats.Where(x => x.Enabled).Select(x => vatMapper.Map(x)).ToArray(),
            Family = familyMapper.Map(source.Family),
            ExistingFamilies = familyRepository.FindAll().Select(f => familyMapper.Map(f)).ToArray(),
            Categories = source.GetCategories().Select(c => categoryMapper.Map(c)).ToArray(),
            ExistingCategories = categories,
            ExistingPreparationOrders = preparationOrderRepository.FindAll().Select(x => preparationOrderMapper.Map(x)).ToArray(),
            Prices = GetPrices(saleFormat, vats),
            Style = styleMapper.Map(DBTranslationKeys.SaleFormatStyleText(saleFormat.Id), saleFormat.Style),
            Tag = source.Tag,
            PreparationText = translatableStringDAO.Load(DBTranslationKeys.SaleFormatPreparationText(saleFormat.Id), saleFormat.PreparationText),
            DocumentText = translatableStringDAO.Load(DBTranslationKeys.SaleFormatDocumentText(saleFormat.Id), saleFormat.DocumentText),
            DataSheet = dataSheetMapper.Map(dataSheet),
            ExistingTags = tags,
            Tags = checkTags,
            ExtraInfo = extraInfoMapper.Map(textualInfo),
            HasRestrictedAvailability = source.HasRestrictedAvailability
        };
    }

    /// <summary>
    /// Builds a group's edit view. Its name is loaded under a key made from the menu id and the
    /// group's index, so moving a group to another position reads its name under a different key.
    /// </summary>
    private MenuGroupForEditionDTO MapGroup(int menuId, int index, MenuGroup group)
    {
        return new MenuGroupForEditionDTO()
        {
            Name = translatableStringDAO.Load(DBTranslationKeys.MenuGroupName(menuId, index), group.Name),
            MaxItems = group.MaxItems,
            ItemsCategory = categoryMapper.Map(group.ItemsCategory),
            PreparationOrder = preparationOrderMapper.Map(group.PreparationOrder)
        };
    }

    /// <summary>
    /// Returns one row per price list. The main price is filled only when the list has a Main-role
    /// price for this sale format and is null otherwise, while the add-in price is always null. For
    /// example, with list A priced at 12 and list B without a price, the rows carry 12 and null.
    /// </summary>
    private ProductPriceDTO[] GetPrices(SaleFormat saleFormat, IEnumerable<CALVILIO.POS.Domain.Accounting.Vat> vats)
    {
        // The specific VAT is the VAT whose id equals the list's VAT id for this format. When none
        // matches, SingleOrDefault gives null and the Maybe chain yields a null VatDTO without
        // calling the mapper. More than one match makes SingleOrDefault throw.
        return priceListRepository.FindAll().Select(x => new ProductPriceDTO
        {
            PriceListId = x.Id,
            PriceListName = x.Name,
            PriceListTicketType = x.TicketType,
            MainPrice = x.HasPrice(saleFormat.Id, SaleFormatRole.Main) ? x.GetPrice(saleFormat.Id, SaleFormatRole.Main) : (decimal?)null,
            AddinPrice = null,
            MenuItemPrice = 0, // Los menús no tiene precio
            SpecificVat = vats.SingleOrDefault(vat => vat.Id == x.GetVatId(saleFormat.Id)).ToMaybe().Convert(vatMapper.Map).GetValueOr((VatDTO)null)
        }).ToArray();
    }

    /// <summary>
    /// Uses the menu's stored sale format if there is one and SaleFormat.Base(menu) if there is
    /// none. SingleOrDefault throws if the repository returns more than one.
    /// </summary>
    private SaleFormat GetSaleFormat(Menu menu)
    {
        return saleFormatRepository.FindByProduct(menu).SingleOrDefault() ?? SaleFormat.Base(menu);
    }
}
