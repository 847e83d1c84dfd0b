/*
 * Decides whether a product being edited may be, or may stop being, sold by size and color,
 * collecting every violation as a message under the IsSoldBySizeAndColor key of one Notification.
 * When the flag is off, Validate checks only that no stock movement already carries size and
 * color. When it is on, a first stage checks the DTO itself plus lot and alternative-parent
 * lookups, and returns early if anything failed. Only a request that passes that stage reaches the
 * second stage, which queries movements, recipes, add-in owners, the stored product, sale centers
 * and delivery settings.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
  /// <summary>
  /// Implementacion del validador de un producto para edición.
  /// </summary>
  public class ProductForEditionDTOSizeAndColorValidator : IProductForEditionDTOSizeAndColorValidator
  {
    /// <summary>
    /// Answers the movement questions: whether this product has movements with or without size and
    /// color, and whether a given size or color has any.
    /// </summary>
    private readonly ISizeAndColorDAO sizeAndColorDao;
    private readonly IProductLoader productLoader;
    private readonly IProductRepository productRepository;
    private readonly ILotSearchService lotSearchService;
    private readonly ISaleCenterRepository saleCenterRepository;
    private readonly ISmartMenuOrderSettingsRepository smartMenuOrderSettingsRepository;

    /// <summary>
    /// Constructor de la clase.
    /// </summary>
    /// <param name="sizeAndColorDao">El dao de Size And Color.</param>
    /// <param name="productLoader">El cargador de productos.</param>
    /// <param name="productRepository">El repositorio de productos.</param>
    /// <param name="lotSearchService">El servicio de lotes.</param>
    /// <param name="saleCenterRepository">El repositorio de SaleCenter.</param>
    /// <param name="smartMenuOrderSettingsRepository">El repositorio de SmartMenuOrderSettings.</param>
    public ProductForEditionDTOSizeAndColorValidator(
      ISizeAndColorDAO sizeAndColorDao,
      IProductLoader productLoader,
      IProductRepository productRepository,
      ILotSearchService lotSearchService,
      ISaleCenterRepository saleCenterRepository,
      ISmartMenuOrderSettingsRepository smartMenuOrderSettingsRepository)
    {
      this.sizeAndColorDao = sizeAndColorDao;
      this.productLoader = productLoader;
      this.productRepository = productRepository;
      this.lotSearchService = lotSearchService;
      this.saleCenterRepository = saleCenterRepository;
      this.smartMenuOrderSettingsRepository = smartMenuOrderSettingsRepository;
    }

    /// <summary>
    /// Valida un producto para edición.
    /// </summary>
    /// <param name="entity">El producto a validar.</param>
    /// <returns>La notificación de error.</returns>
    public Notification Validate(ProductForEditionDTO entity)
    {
      // Every check adds to this single notification instead of returning at once, so the caller
      // receives all violations of a stage together.
      var notification = new Notification();
      // With the flag off, this is the only rule checked; every rule below applies only when size
      // and color selling is requested.
      if (!entity.IsSoldBySizeAndColor)
      {
        if (sizeAndColorDao.ExistAnyMovementWithSizeAndColor(entity.Id))
        {
          notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_HAS_MOVEMENTS_WITH_SIZE_AND_COLOR_CONTROL, entity.Name.DefaultValue));
        }

        return notification;
      }

      if (entity.HasRestrictedAvailability)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_HAVE_RESTRICTED_AVAILABILITY));
      }

      if (entity.IsSoldByWeight)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_BE_SOLD_BY_WEIGHT));
      }

      // Being the stock source of other products blocks the mode; the message lists those parent
      // names joined by comma and space, for example "Shirt, Pack".
      var parentProducts = productLoader.FindParentFromStockProduct(entity.Id, false);
      if (parentProducts.Any())
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_BE_ALTERNATIVE_PRODUCT, string.Join(", ", parentProducts.Select(x => x.Name))));
      }

      if (entity.HasLotControl)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_HAVE_LOT_CONTROL));
      }

      // No value is passed for the two optional filters, so any lot found for this product blocks
      // the mode, independently of the HasLotControl flag checked just above.
      if (lotSearchService.Search(entity.Id, Maybe<int>.Empty, Maybe<string>.Empty, false).Any())
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_BE_IN_A_LOT));
      }

      // More than one sale format is rejected, so the next two checks read only the first format,
      // the only one a valid request can have.
      if (entity.SaleFormats.Length > 1)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_HAVE_SALE_FORMATS));
      }

      if (entity.SaleFormats[0].AskForAddins)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_ASK_FOR_ADDINS));
      }

      // Unlike the checks around it, this scans every format and every add-in role, and fails if
      // any role lists at least one add-in.
      if (entity.SaleFormats.Any(x => x.AddinRoles.Any(ar => ar.Addins.Length > 0)))
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_HAVE_ADDINS));
      }

      if (entity.SaleFormats[0].SaleableAsAddin)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_BE_SOLD_AS_SALEABLE_AS_ADDIN));
      }

      // Colors and sizes are both required; an empty array of either adds its own message.
      if (entity.Colors.Length == 0)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_MUST_HAVE_AT_LEAST_ONE_COLOR_INCLUDED));
      }

      if (entity.Sizes.Length == 0)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_MUST_HAVE_AT_LEAST_ONE_SIZE_INCLUDED));
      }

      // First-stage gate: if any rule above failed, the repository-backed checks below are
      // skipped, so their messages never mix with first-stage ones.
      if (!notification.IsValid)
      {
        return notification;
      }

      // Mirror of the off-branch rule: enabling the mode is refused when movements already exist
      // without size and color.
      if (sizeAndColorDao.ExistAnyMovementWithoutSizeAndColor(entity.Id))
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_HAS_MOVEMENTS_WITHOUT_SIZE_AND_COLOR_CONTROL, entity.Name.DefaultValue));
      }

      // Only classic stock control is accepted; Alternative and No each produce their own message.
      if (entity.StockControlMode == StockControlMode.Alternative)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_MUST_HAVE_CLASIC_STOCK_CONTROL_FOR_SIZE_AND_COLOR_CONTROL, entity.Name.DefaultValue));
      }

      if (entity.StockControlMode == StockControlMode.No)
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_MUST_HAVE_STOCK_CONTROL_FOR_SIZE_AND_COLOR_CONTROL, entity.Name.DefaultValue));
      }

      if (entity.Origin.IsRecipe())
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_ORIGIN_CANNOT_BE_RECIPE_FOR_SIZE_AND_COLOR_CONTROL, entity.Name.DefaultValue));
      }

      // Being an ingredient of any recipe blocks the mode; the names of those recipe products are
      // listed in the message.
      var productInRecipes = productLoader.FindParentsByIngredient(entity.Id);
      if (productInRecipes.Any())
      {
        var productInRecipesNames = productInRecipes.Select(x => x.Name).ToArray();
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_SIZE_AND_COLOR_MODULE_IS_INCOMPATIBLE_BECAUSE_IS_INGREDIENT, string.Join(", ", productInRecipesNames)));
      }

      var productParentWithAddin = productLoader.FindOwnersByAddinProduct(entity.Id, false);
      if (productParentWithAddin.Any())
      {
        var productParentNames = productParentWithAddin.Select(x => x.Name).ToArray();
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_BE_SOLD_IF_IT_BELONGS_TO_ANOTHER_PRODUCT_ADDIN, string.Join(", ", productParentNames)));
      }

      // The stored product is needed to compare its current sizes and colors with the edited ones;
      // if none is found, the remaining checks are skipped and the messages collected so far are
      // returned.
      var product = productRepository.FindProductById(entity.Id);

      if (product == null)
      {
        return notification;
      }

      // A size is reported only if it belongs to the stored product, is missing from the DTO and
      // has movements. Example: stored S, M, L, DTO keeps S and L, M has movements, so M is
      // reported. The DTO id array is rebuilt for each stored size.
      var removedSizes = product.Sizes
        .Where(size => !size.Id.IsIn(entity.Sizes.Select(x => x.Id).ToArray()))
        .Where(size => sizeAndColorDao.ExistAnySizeMovement(product.Id, size.Id))
        .ToArray();

      if (removedSizes.Any())
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_CANNOT_DELETE_SIZE_FROM_PRODUCT_WITH_MOVEMENTS, string.Join(", ", removedSizes.Select(d => d.Name))));
      }

      // Same rule as for sizes, applied to colors.
      var removedColors = product.Colors
        .Where(color => !color.Id.IsIn(entity.Colors.Select(x => x.Id).ToArray()))
        .Where(color => sizeAndColorDao.ExistAnyColorMovement(product.Id, color.Id))
        .ToArray();

      if (removedColors.Any())
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_CANNOT_DELETE_COLOR_FROM_PRODUCT_WITH_MOVEMENTS, string.Join(", ", removedColors.Select(d => d.Name))));
      }

      // Every sale center is loaded and filtered in memory; the null-conditional skips centers
      // without a guest fee, and a match means this product is that center's guest fee.
      var guestFeeProducts = saleCenterRepository.FindAll()
        .Where(x => x.GuestFee?.Product.Id == entity.Id);

      if (guestFeeProducts.Any())
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_BE_SOLD_IF_IT_IS_GUESTFEE, string.Join(", ", guestFeeProducts.Select(x => x.Name))));
      }

      // The cast applies only to delivery settings, because the Type test runs first and &&
      // short-circuits; a setting matches when any of its areas uses one of this product's sale
      // format ids as the shipping format.
      var shippingProducts = smartMenuOrderSettingsRepository.FindAll()
        .Where(x => x.Type == SmartMenuOrderSettingsType.Delivery && ((DeliverySettings)x).Areas.Any(a => entity.SaleFormats.Any(f => f.Id == a.ShippingSaleFormatId)));

      if (shippingProducts.Any())
      {
        notification.AddMessage("IsSoldBySizeAndColor", Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR_CANNOT_BE_SOLD_IF_IT_IS_SHIPPING_FORMAT, string.Join(", ", shippingProducts.Select(x => x.Name))));
      }

      // All second-stage messages are returned together, so several can arrive at once.
      return notification;
    }
  }
}
