/*
 * Saves a product edited in the back office, creating it first when the request carries no id, and
 * returns an empty response. Process copies the DTO onto the product and reconciles its sale
 * formats by id: formats missing from the DTO are deleted, those with id zero are created and the
 * rest are updated. It then flushes the session and saves the data sheet, textual info, regular
 * suppliers and translations, strips addin links and writes audit events. The DTO is changed along
 * the way: new ids are written back, the first format is renamed and the cost mode may be forced.
 * The steps depend on running in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products;

/// <summary>
/// Handler for save products.
/// </summary>
// 'automatic transaccion' because not force close save repositories transactions to create event.
public class SaveProductHandler : AutoCommitMessageHandler<SaveProductRequest>
{
	private readonly IProductRepository productRepository;
	private readonly ISaleFormatRepository saleFormatRepository;
	private readonly IFamilyRepository familyRepository;
	private readonly IVatRepository vatRepository;
	private readonly ICategoryRepository categoryRepository;
	private readonly IPriceListRepository priceListRepository;
	private readonly IAuditEventDAO auditory;
	private readonly IStyleService styleService;
	private readonly ISupplierRepository supplierRepository;
	private readonly IPreparationTypeRepository preparationTypeRepository;
	private readonly IPreparationOrderRepository preparationOrderRepository;
	private readonly IWarehouseRepository warehouseRepository;
	private readonly ISystemOfMeasurementRepository systemOfMeasurementRepository;
	private readonly IProductDataSheetRepository dataSheetRepository;
	private readonly IProductDataSheetService dataSheetService;
	private readonly IRegularSupplierRepository regularSupplierRepository;
	private readonly IAllergensUpdater allergensUpdater;
	private readonly IAllergenRepository allergenRepository;
	private readonly IProductTagRepository productTagRepository;
	private readonly IDigitalMenuItemTextualInfoService textualInfoService;
	private readonly ICostPriceCalculatorFactory costPriceCalculatorFactory;
	private readonly ITranslatableStringDAO translatableStringDAO;
	private readonly IColorRepository colorRepository;
	private readonly ISizeRepository sizeRepository;
	private readonly IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory;
	private readonly ICustomerSpecialPriceRepository customerSpecialPriceRepository;

	/// <summary>
	/// Only stores the injected dependencies; nothing is validated or loaded here.
	/// </summary>
	public SaveProductHandler(IProductRepository productRepository, ICategoryRepository categoryRepository, IFamilyRepository familyRepository,
		IVatRepository vatRepository, IAuditEventDAO auditory, IPriceListRepository priceListRepository, IStyleService styleService,
		ISupplierRepository supplierRepository, ISaleFormatRepository saleFormatRepository, IPreparationTypeRepository preparationTypeRepository,
		IPreparationOrderRepository preparationOrderRepository,
		IWarehouseRepository warehouseRepository, ISystemOfMeasurementRepository systemOfMeasurementRepository, IProductDataSheetRepository dataSheetRepository,
		IProductDataSheetService dataSheetService, IRegularSupplierRepository regularSupplierRepository, IAllergensUpdater allergensUpdater,
		IAllergenRepository allergenRepository, IDigitalMenuItemTextualInfoService textualInfoService, IProductTagRepository productTagRepository,
		ICostPriceCalculatorFactory costPriceCalculatorFactory, ITranslatableStringDAO translatableStringDAO, IColorRepository colorRepository,
		ISizeRepository sizeRepository, IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory,
		ICustomerSpecialPriceRepository customerSpecialPriceRepository)
	{
		this.productRepository = productRepository;
		this.preparationOrderRepository = preparationOrderRepository;
		this.warehouseRepository = warehouseRepository;
		this.dataSheetRepository = dataSheetRepository;
		this.dataSheetService = dataSheetService;
		this.regularSupplierRepository = regularSupplierRepository;
		this.allergensUpdater = allergensUpdater;
		this.allergenRepository = allergenRepository;
		this.textualInfoService = textualInfoService;
		this.productTagRepository = productTagRepository;
		this.costPriceCalculatorFactory = costPriceCalculatorFactory;
		this.translatableStringDAO = translatableStringDAO;
		this.colorRepository = colorRepository;
		this.sizeRepository = sizeRepository;
		this.storageAndBarcodeSettingsFactory = storageAndBarcodeSettingsFactory;
		this.customerSpecialPriceRepository = customerSpecialPriceRepository;
		this.saleFormatRepository = saleFormatRepository;
		this.systemOfMeasurementRepository = systemOfMeasurementRepository;
		this.supplierRepository = supplierRepository;
		this.styleService = styleService;
		this.priceListRepository = priceListRepository;
		this.vatRepository = vatRepository;
		this.familyRepository = familyRepository;
		this.categoryRepository = categoryRepository;
		this.auditory = auditory;
		this.preparationTypeRepository = preparationTypeRepository;
	}

	protected override AbstractMessage Process(SaveProductRequest message)
	{
		ProductForEditionDTO data = message.Data;

		// For a new product this saves a product with one base format and writes their ids into
		// data, so every later step treats it as an existing product.
		EnsureProductExists(data);

		// Loaded once and shared by all format price updates; deleted formats are also removed
		// from each of these lists.
		var priceLists = priceListRepository.FindAll();

		Product product = productRepository.FindProductById(data.Id);
		var currentFormats = saleFormatRepository.FindByProduct(product).ToList();
		// Captured before UpdateProduct, because UpdatePurchaseOptions reassigns StockUnit and the
		// audit at the end compares against the original unit.
		UnitOfMeasurement originalStockUnit = product.StockUnit;

		Check.Assert(currentFormats.Any(), "No debería existir un producto en la base de datos que no tiene ningún formato asociado");

		UpdateProduct(product, data);
		// Mutates currentFormats: deleted formats are removed and created ones added, so later
		// steps see the final set.
		UpdateFormats(currentFormats, priceLists, product, data);

		// Flushes pending product and format changes before UpdateTranslations re-queries the
		// formats with FindByProduct.
		UnitOfWork.CurrentSession.Flush();

		ProductDataSheet dataSheet = GetDataSheet(product, message.Data.DataSheet);
		dataSheetRepository.Save(dataSheet);

		textualInfoService.Synchronize(product, message.Data.ExtraInfo.Name, message.Data.ExtraInfo.Text);

		UpdateRegularSuppliers(product, data);

		UpdateTranslations(product, data);

		// Runs on the reconciled list, so newly created formats are included and deleted ones are
		// not.
		RemoveAddinsFromOwners(currentFormats);

		// The details take an array snapshot of the final formats together with the saved data
		// sheet and the request data.
		auditory.Register(
			Audit.Event(AuditEventType.Product_Save, message)
				.Text(Msg.MSG_PRODUCT_SAVED, Audit.String(product))
				.Details(Audit.Details(product, currentFormats.ToArray(), dataSheet, data)));

		AuditSystemOfMeasurementChanged(message, product, originalStockUnit, data);

		return new SaveProductResponse();
	}

	/// <summary>
	/// Collects the ids of formats not saleable as addins and hands them to the repository in one
	/// call. For example, formats 4 (addin) and 9 (not addin) give [9]. When every format is
	/// saleable as an addin, the repository is not called.
	/// </summary>
	void RemoveAddinsFromOwners(IList<SaleFormat> formats)
	{
		var saleFormatsToRemove = formats
			.Where(x => !x.SaleableAsAddin)
			.Select(x => x.Id)
			.ToArray();

		if (saleFormatsToRemove.Any())
		{
			saleFormatRepository.RemoveAddins(saleFormatsToRemove);
		}
	}

	/// <summary>
	/// Each text is saved through translatableStringDAO under a key built from the entity id, with
	/// a callback that writes the value back onto the entity.
	/// </summary>
	void UpdateTranslations(ProductBase product, ProductForEditionDTO data)
	{
		string productNameKey = DBTranslationKeys.ProductName(product.Id);
		translatableStringDAO.Save(productNameKey, data.Name, value => { product.Name = value.Trim(); });

		// Salvar formatos individualmente
		saleFormatRepository.FindByProduct(product).Each(saleFormat =>
		{
			// Persisted formats are matched to DTOs by trimmed default name rather than id, so
			// Single throws unless exactly one DTO has that name. This works because UpdateFormats
			// already set every format name from its trimmed DTO name.
			var dto = data.SaleFormats.Single(x => x.Name.DefaultValue.Trim() == saleFormat.Name.Trim());

			// Salvar estilo
			styleService.Synchronize(DBTranslationKeys.SaleFormatStyleText(saleFormat.Id), dto.Style, saleFormat.Style);

			// Salvar nombre
			string sfName = DBTranslationKeys.SaleFormatName(saleFormat.Id);
			translatableStringDAO.Save(sfName, dto.Name, name => { saleFormat.SetName(name); });

			// Salvar texto del documento
			string sfDocumentTextKey = DBTranslationKeys.SaleFormatDocumentText(saleFormat.Id);

			translatableStringDAO.Save(sfDocumentTextKey, dto.DocumentText, documentText =>
			{
				// SetPresentationText sets both texts at once, so each callback passes the other
				// text's current value to leave it unchanged.
				saleFormat.SetPresentationText(documentText.Trim(), saleFormat.PreparationText);
			});

			// Salvar texto de la preparación
			string sfPreparationTextKey = DBTranslationKeys.SaleFormatPreparationText(saleFormat.Id);

			translatableStringDAO.Save(sfPreparationTextKey, dto.PreparationText, preparationText =>
			{
				saleFormat.SetPresentationText(saleFormat.DocumentText, preparationText.Trim());
			});

			// Salvar roles de addins
			saleFormat.GetAddinRoles().Each(addinRole =>
			{
				// Addin roles are matched by trimmed default name in the same way; roles
				// GetAddinRoles dropped for having no addins are no longer on the format.
				var addinRoleDTO = dto.AddinRoles.Single(x => x.Name.DefaultValue.Trim() == addinRole.Name.Trim());

				// Salvar estilo del role
				styleService.Synchronize(DBTranslationKeys.AddinRoleStyleText(addinRole.Id), addinRoleDTO.Style, addinRole.Style);

				// Salvar nombre del role
				string addinRoleName = DBTranslationKeys.AddinRoleName(addinRole.Id);
				translatableStringDAO.Save(addinRoleName, addinRoleDTO.Name, value => { addinRole.SetName(value); });
			});
		});
	}

	/// <summary>
	/// Reuses the product's stored data sheet, or builds a new one bound to the product. The DTO is
	/// then synchronized into it, and the caller saves the result in either case.
	/// </summary>
	ProductDataSheet GetDataSheet(Product product, ProductDataSheetForEditionDTO dataSheet)
	{
		var currentDataSheet = dataSheetRepository.FindByProduct(product.Id) ?? new ProductDataSheet("", Guid.Empty, product);

		dataSheetService.Synchronize(dataSheet, currentDataSheet);

		return currentDataSheet;
	}

	/// <summary>
	/// Finds the system in data.ExistingSystemsOfMeasurement that contains the original stock unit
	/// and compares its id with the selected system's id. An event is logged only when they differ,
	/// and it names each system's base unit. For example, moving from a system with id 3 to one
	/// with id 5 logs both base unit names. Each Single throws unless exactly one system or base
	/// unit matches.
	/// </summary>
	void AuditSystemOfMeasurementChanged(SaveProductRequest message, Product product, UnitOfMeasurement originalStockUnit, ProductForEditionDTO data)
	{
		if (message.Data.Id == 0)
		{
			return;
		}

		var originalSystemUnits = data.ExistingSystemsOfMeasurement.Single(x => x.Units.Any(u => u.Id == originalStockUnit.Id));
		var newSystemOfMeasurement = data.SystemOfMeasurement;
		var originalStockUnitDTO = originalSystemUnits.Units.Single(x => x.IsBase);
		var newStockUnitDTO = newSystemOfMeasurement.Units.Single(x => x.IsBase);

		if (originalSystemUnits.Id != newSystemOfMeasurement.Id)
		{
			auditory.Register(
				Audit.Event(AuditEventType.Product_SystemOfMeasurementChanged, message)
					.Text(Msg.MSG_PRODUCT_STOCK_UNIT_CHANGED, Audit.String(product), originalStockUnitDTO.Name, newStockUnitDTO.Name));
		}
	}

	/// <summary>
	/// If product workflow enters by direct sale to save (to avoid define little steps), ensure product exists to asociate what comes with dto.
	/// </summary>
	private void EnsureProductExists(ProductForEditionDTO data)
	{
		if (data.Id != 0)
		{
			return;
		}

		// The base format is created against this product; its stock unit is the base unit of the
		// selected system of measurement.
		var product = new Product(data.Name.DefaultValue.Trim());
		var mainSaleFormat = SaleFormat.Base(product);

		product.StockUnit = systemOfMeasurementRepository.FindById(data.SystemOfMeasurement.Id).BaseUnit;

		productRepository.Save(product);
		saleFormatRepository.Save(mainSaleFormat);

		// Flushed before the generated ids are read back into the DTO.
		UnitOfWork.CurrentSession.Flush();

		data.Id = product.Id;
		// Assumes the first DTO format stands for the base format just saved.
		data.SaleFormats[0].Id = mainSaleFormat.Id;
	}

	/// <summary>
	/// The first DTO format is renamed to the trimmed product name. For example, persisted format
	/// ids {1, 2, 3} and DTO ids {1, 0, 3} give: delete 2, create the one with id 0, update 1 and
	/// 3.
	/// </summary>
	void UpdateFormats(IList<SaleFormat> currentFormats, IEnumerable<PriceList> priceLists, Product product, ProductForEditionDTO data)
	{
		data.SaleFormats[0].Name.DefaultValue = data.Name.DefaultValue.Trim();

		// Elimina
		var toDelete = GetFormatsToDelete(currentFormats, data.SaleFormats).ToArray();

		// A deleted format is removed from the repository and from every price list, and its
		// customer special prices are written as empty.
		toDelete.Each(x =>
		{
			saleFormatRepository.Delete(x);
			priceLists.Each(pl => pl.RemoveFormat(x.Id));
			currentFormats.Remove(x);

			UpdateCustomerSpecialPrices(x.Id, []);
			customerSpecialPriceRepository.UpdateBySaleFormatId(x.Id, Enumerable.Empty<CustomerSpecialPrice>());
		});

		// Crea
		GetFormatsToCreate(data.SaleFormats).Each(dto =>
		{
			var style = new Domain.Style();

			// New formats build their addin roles from scratch with no existing roles; their
			// priority is the DTO's position in the list.
			var format = SaleFormat
				.Additional(product, dto.Name.DefaultValue.Trim(), dto.Ratio, dto.SaleableAsMain, dto.SaleableAsAddin, style, GetAddinRoles([], dto.AddinRoles), GetPriority(data.SaleFormats, dto))
				.SetAskForAddins(dto.AskForAddins)
				.SetPreparationTime(dto.PreparationTimeInMinutes, dto.PreparationTimeWarningMinutes)
				.SetPresentationText(dto.DocumentText.DefaultValue.Trim(), dto.PreparationText.DefaultValue.Trim());

			saleFormatRepository.Save(format);

			// UpdateCustomerSpecialPrices below writes the special prices again for this format,
			// passing only entries that have at least one price.
			customerSpecialPriceRepository.UpdateBySaleFormatId(format.Id, dto.SpecialPrices.Select(sp =>
				new CustomerSpecialPrice(format.Id, sp.CustomerId, sp.Main, sp.MenuItem, sp.Addin)));

			UpdatePrices(format, priceLists, dto.Prices);
			UpdateCustomerSpecialPrices(format.Id, dto.SpecialPrices);

			// Added so that RemoveAddinsFromOwners and the audit details include the new format.
			currentFormats.Add(format);
		});

		// Actualiza
		GetFormatsToUpdate(currentFormats, data.SaleFormats).Each(format =>
		{
			var dto = data.SaleFormats.First(x => x.Id == format.Id);
			// Existing roles are reused by id, so they keep their identity while their name,
			// addins and range are replaced.
			var addinRoles = GetAddinRoles(format.GetAddinRoles(), dto.AddinRoles);

			format
				.SetName(dto.Name.DefaultValue.Trim())
				.SetAddinRoles(addinRoles)
				.Saleable(dto.SaleableAsMain, dto.SaleableAsAddin)
				.SetRatio(dto.Ratio)
				.SetAskForAddins(dto.AskForAddins)
				.SetPreparationTime(dto.PreparationTimeInMinutes, dto.PreparationTimeWarningMinutes)
				.SetPresentationText(dto.DocumentText.DefaultValue.Trim(), dto.PreparationText.DefaultValue.Trim())
				.SetPriority(GetPriority(data.SaleFormats, dto));

			UpdatePrices(format, priceLists, dto.Prices);
			UpdateCustomerSpecialPrices(format.Id, dto.SpecialPrices);
		});
	}

	/// <summary>
	/// Keeps only entries with at least one of Main, Addin or MenuItem set. For example, a customer
	/// with all three null is not passed on. Deleted formats pass an empty array.
	/// </summary>
	void UpdateCustomerSpecialPrices(int formatId, CustomerSpecialPriceForSaleFormatEditionDTO[] specialPrices)
	{
		customerSpecialPriceRepository.UpdateBySaleFormatId(formatId, specialPrices
			.Where(sp => sp.Main.HasValue || sp.Addin.HasValue || sp.MenuItem.HasValue)
			.Select(sp => new CustomerSpecialPrice(formatId, sp.CustomerId, sp.Main, sp.MenuItem, sp.Addin)));
	}

	/// <summary>
	/// Each DTO price goes to the price list with the same id; First throws if that list was not
	/// loaded. Price lists the DTO does not mention are left untouched. The format's average cost
	/// price is passed along with the three prices and the optional VAT id, which is null when
	/// there is no specific VAT.
	/// </summary>
	void UpdatePrices(SaleFormat format, IEnumerable<PriceList> priceLists, IEnumerable<ProductPriceDTO> prices)
	{
		foreach (var price in prices)
		{
			priceLists
				.First(x => x.Id == price.PriceListId)
				.SetPrice(format.Id, format.AvgCostPrice, new Prices(price.MainPrice, price.AddinPrice, price.MenuItemPrice), price.SpecificVat?.Id,
					ReferenceCostPriceUpdateMode.OnPriceChanged);
		}
	}

	/// <summary>
	/// DTO roles with no addins are skipped, so emptying a role removes it from the format. Matched
	/// roles are updated in place, unmatched ones are constructed, and the result follows the DTO
	/// order.
	/// </summary>
	AddinRole[] GetAddinRoles(IEnumerable<AddinRole> existingRoles, IEnumerable<AddinRoleForEditionDTO> newRoles)
	{
		var updatedRoles = new List<AddinRole>();

		newRoles
			.Where(x => x.Addins.Any())
			.Each(newRole =>
			{
				var addins = GetAddins(newRole.Addins);
				var role = existingRoles.SingleOrDefault(x => x.Id == newRole.Id) ??
					new AddinRole(newRole.Name.DefaultValue, newRole.Min, newRole.Max, newRole.UsePreparationType, new Domain.Style(), addins, newRole.AdditionMode);

				role.SetName(newRole.Name.DefaultValue).SetAddins(addins).Range(newRole.Min, newRole.Max).UsePreparation(newRole.UsePreparationType)
					.SetAdditionMode(newRole.AdditionMode);

				updatedRoles.Add(role);
			});

		return updatedRoles.ToArray();
	}

	SaleFormat[] GetAddins(IEnumerable<SaleFormatInListDTO> saleFormats)
	{
		// Ids the repository cannot find are dropped silently.
		return saleFormats.Select(addin => saleFormatRepository.FindById(addin.Id)).Where(x => x != null).ToArray();
	}

	void UpdateProduct(Product product, ProductForEditionDTO data)
	{
		string productNameKey = DBTranslationKeys.ProductName(product.Id);
		translatableStringDAO.Save(productNameKey, data.Name, value => { product.Name = value.Trim(); });
		// A null price look-up code is stored as an empty string.
		product.PriceLookUpCode = (data.PriceLookUpCode ?? "").Trim();
		product.UseAsDirectSale = data.UseAsDirectSale;
		product.Family = familyRepository.FindById(data.Family.Id);
		product.Vat = vatRepository.FindById(data.Vat.Id);
		product.IsSoldByWeight = data.IsSoldByWeight;

		product.PrintMode = data.DisablePrintIfPriceIsZero ? ProductPrintMode.IfHasPrice : ProductPrintMode.Always;
		product.AskForPreparationNotes = data.AskForPreparationNotes;
		product.OnQuantityChanged = data.AskBeforeNotifyQuantityChanged ? OnProductQuantityChanged.AskBeforeNotifyKitchenPrinters : OnProductQuantityChanged.AlwaysNotifyKitchenPrinters;

		product.HasLotControl = data.HasLotControl;
		// The sale lot control and automatic lot flags only hold when lot control is on.
		product.HasLotControlOnSale = data.HasLotControl && data.HasLotControlOnSale;
		product.AutomaticLotNeverExpire = data.AutomaticLotNeverExpire;
		product.GenerateAutomaticLot = data.HasLotControl && data.GenerateAutomaticLot;
		// Expiration days are kept only with lot control, automatic lots and expiring lots. For
		// example, true/true/not never-expire with 30 gives 30; never-expire gives 0.
		product.AutomaticLotExpirationInDays =
			data.HasLotControl && !data.AutomaticLotNeverExpire && data.GenerateAutomaticLot ? data.AutomaticLotExpirationInDays : 0;

		product.AllowCustomNoteInDigitalMenu = data.AllowCustomNoteInDigitalMenu;

		// Only products with the RecipeAuto origin can adjust ingredients on sale.
		product.AdjustIngredientsOnSale = data.Origin == ProductOrigin.RecipeAuto && data.AdjustIngredientsOnSale;

		product.PreparationOptions =
			new PreparationOptions(preparationTypeRepository.FindById(data.PreparationType.Id), preparationOrderRepository.FindById(data.PreparationOrder.Id));

		product.Origin = data.Origin;

		if (data.Origin.IsRecipe())
		{
			// Written to the DTO so that UpdateCostPrices, which reads data.CostPriceMode, uses
			// per-warehouse cost prices for recipe origins.
			data.CostPriceMode = CostPriceMode.ByWarehouse;
		}

		product.ShelfInfo = new ShelfPriceInfo(data.ShelfInfoReferenceUnits, data.ShelfInfoReferenceQuantity, data.ShelfInfoActualQuantity);

		UpdateSizeAndColorData(data, product);

		product.SetCategories(GetCategories(data));
		UpdateIngredients(data, product);
		UpdateAllergens(data, product);
		UpdateTags(data, product);
		// Exactly five label lines are passed, in fixed order, including empty ones.
		product.SetLabelLines(new[] { data.LabelLine1, data.LabelLine2, data.LabelLine3, data.LabelLine4, data.LabelLine5 });

		UpdateCostPrices(data, product);

		product.HasRestrictedAvailability = data.HasRestrictedAvailability;
		// Resetting the availability quantity requires restricted availability.
		product.ResetAvailabilityQuantity = data.HasRestrictedAvailability && data.ResetAvailabilityQuantity;

		// Sets StockControlMode and reassigns StockUnit, so it must run before the stock product
		// line that reads the stock control mode from the DTO.
		UpdatePurchaseOptions(data, product);
		// A separate stock product is kept only in Alternative mode; every other mode clears it.
		product.StockProduct = data.StockControlMode == StockControlMode.Alternative ? productRepository.FindProductById(data.StockProduct.Id) : null;
	}

	/// <summary>
	/// Builds one option for every warehouse, size and color combination, with an empty location
	/// and zero min and max stock. For example, 2 warehouses, 3 sizes and 2 colors give 12 options,
	/// and an empty input gives none.
	/// </summary>
	Domain.Catalogue.StorageOptions[] GenerateDefaultSizeAndColorStorageOptions(IEnumerable<Domain.Warehouse.Warehouse> warehouses, Size[] sizes,
		Color[] colors)
	{
		return warehouses
			.SelectMany(w => sizes, (w, size) => new { w, size })
			.SelectMany(_ => colors, (a, color) => new Domain.Catalogue.StorageOptions(a.w, "", 0, 0, a.size, color))
			.ToArray();
	}

	/// <summary>
	/// Builds one option per warehouse with no size or color.
	/// </summary>
	Domain.Catalogue.StorageOptions[] GenerateDefaultRegularStorageOptions(IEnumerable<Domain.Warehouse.Warehouse> warehouses)
	{
		return warehouses
			.Select(w => new Domain.Catalogue.StorageOptions(w, "", 0, 0, Size.Null, Color.Null))
			.ToArray();
	}

	void UpdateSizeAndColorData(ProductForEditionDTO data, Product product)
	{
		// Sizes and colors are loaded only when the product is sold by size and color; otherwise
		// both stay empty.
		Size[] sizes = data.IsSoldBySizeAndColor ?
			sizeRepository.FindByIds(data.Sizes.Select(s => s.Id).ToArray()).ToArray() :
			Array.Empty<Size>();

		Color[] colors = data.IsSoldBySizeAndColor ?
			colorRepository.FindByIds(data.Colors.Select(c => c.Id).ToArray()).ToArray() :
			Array.Empty<Color>();

		// Warehouses come from both option lists regardless of mode, and unknown ids are not
		// returned.
		var warehouses = warehouseRepository.FindByIds(data.RegularStorageOptions
			.Concat(data.SizeAndColorStorageOptions)
			.Select(x => x.Warehouse.Id)
			.Distinct()
			.ToArray()).ToArray();

		var existingSizeIds = sizes.Select(x => x.Id).ToArray();
		var existingColorIds = colors.Select(x => x.Id).ToArray();
		var existingWarehouseIds = warehouses.Select(x => x.Id).ToArray();

		// Options are kept only when their warehouse was found, and in size-and-color mode only
		// when their size and color were found too.
		var storageOptions = (data.IsSoldBySizeAndColor ? data.SizeAndColorStorageOptions
			.Where(x => x.Warehouse.Id.IsIn(existingWarehouseIds) && x.Color.Id.IsIn(existingColorIds) && x.Size.Id.IsIn(existingSizeIds)).ToArray() :
			data.RegularStorageOptions.Where(x => x.Warehouse.Id.IsIn(existingWarehouseIds)).ToArray())
			.Select(x =>
			{
				var w = warehouses.Single(w => w.Id == x.Warehouse.Id);
				var size = sizes.SingleOrDefault(s => s.Id == x.Size.Id) ?? Size.Null;
				var color = colors.SingleOrDefault(s => s.Id == x.Color.Id) ?? Color.Null;

				return new Domain.Catalogue.StorageOptions(w, x.Location, x.MinStock, x.MaxStock, size, color);
			}).ToArray();

		// When no submitted option survives, defaults are generated from the found warehouses. If
		// neither DTO list named a warehouse, the result stays empty.
		if (!storageOptions.Any())
		{
			storageOptions = data.IsSoldBySizeAndColor ?
				GenerateDefaultSizeAndColorStorageOptions(warehouses, sizes, colors) :
				GenerateDefaultRegularStorageOptions(warehouses);
		}

		IEnumerable<ProductBarcodeDTO> regularBarcodes = data.RegularBarcodes.Select(barcode => new ProductBarcodeDTO { Value = barcode });
		// Size-and-color barcodes are filtered by known sizes and colors like the options; regular
		// barcodes are plain values.
		ProductBarcodeDTO[] sizeAndColorBarcodes = data.IsSoldBySizeAndColor ?
			data.SizingAndColorBarcodes.Where(x => x.Color.Id.IsIn(existingColorIds) && x.Size.Id.IsIn(existingSizeIds)).ToArray() :
			Array.Empty<ProductBarcodeDTO>();
		var barcodes = regularBarcodes.Concat(sizeAndColorBarcodes).Select(x =>
		{
			var size = sizes.SingleOrDefault(s => s.Id == x.Size.Id) ?? Size.Null;
			var color = colors.SingleOrDefault(c => c.Id == x.Color.Id) ?? Color.Null;

			return new ProductBarcode(x.Value, size, color);
		}).ToArray();

		// The factory variant matches the mode, and the size-and-color variant also receives the
		// loaded sizes and colors.
		StorageAndBarcodeSettings settings = data.IsSoldBySizeAndColor ?
			storageAndBarcodeSettingsFactory.CreateForSizeAndColor(product, sizes, colors, barcodes, storageOptions) :
			storageAndBarcodeSettingsFactory.Create(product, barcodes, storageOptions);

		product.SetStorageAndBarcodeSettings(settings);
	}

	void UpdateCostPrices(ProductForEditionDTO data, Product product)
	{
		// In ByWarehouse mode each DTO entry becomes a per-warehouse cost; otherwise the single
		// global cost price is used.
		CALVILIO.POS.Domain.Warehouse.ICostPriceCalculator calculator = data.CostPriceMode == CostPriceMode.ByWarehouse ?
			costPriceCalculatorFactory.CreateByWarehouse(product, data.CostPrices.Select(x => new CostPriceByWarehouse(x.WarehouseId, x.CostPrice)).ToArray()) :
			costPriceCalculatorFactory.CreateGlobal(data.GlobalCostPrice);

		product.UpdateCostPrice(calculator);
	}

	void UpdateAllergens(ProductForEditionDTO data, Product product)
	{
		// The allergens are loaded by id and applied through the allergens updater.
		var allergens = allergenRepository.FindByIds(data.Allergens.Select(x => x.Id).ToArray());

		product.UpdateAllergens(allergens, allergensUpdater);
	}

	void UpdateTags(ProductForEditionDTO data, Product product)
	{
		var tags = productTagRepository.FindByIds(data.Tags.Select(x => x.Id).ToArray());

		product.SetTags(tags);
	}

	void UpdateRegularSuppliers(Product product, ProductForEditionDTO data)
	{
		// Every existing regular supplier of the product is deleted, then the list is rebuilt in
		// DTO order.
		regularSupplierRepository
			.FindByProductId(product.Id)
			.Each(s => regularSupplierRepository.Delete(s));

		for (int i = 0; i < data.Suppliers.Length; i++)
		{
			RegularSupplierDTO s = data.Suppliers[i];
			Supplier supplier = supplierRepository.FindById(s.SupplierId);

			// Unknown suppliers are skipped but still use up their index. For example, suppliers
			// [5, unknown, 8] get priorities 0 and 2.
			if (supplier != null)
			{
				RegularSupplier rs = regularSupplierRepository.FindBy(product.Id, s.SupplierId) ?? new RegularSupplier(product, supplier);
				rs.Priority = i;

				// References are kept only when their unit belongs to a known system of
				// measurement.
				var newReferences = s.References
					.Select(x => new { SupplierReference = x.SupplierReference, System = systemOfMeasurementRepository.GetSystemByUnit(x.UnitId), UnitId = x.UnitId })
					.Where(x => x.System != null && x.System.GetUnit(x.UnitId) != null)
					.Select(x => new SupplierReference(x.SupplierReference, x.System.GetUnit(x.UnitId)))
					.ToArray();

				rs.SetSupplierReferences(newReferences);

				// A missing warehouse or id 0 means all warehouses. A specific id that is not
				// found gives a null warehouse that is not for all warehouses, so the next filter
				// drops that condition. Cash discount is zeroed for products sold by size and
				// color, and the percentage is divided by 100.
				var newConditions = s.Conditions
					.Select(x => new
					{
						IsForAllWarehouses = x.Warehouse == null || x.Warehouse.Id == 0,
						Warehouse = (x.Warehouse == null || x.Warehouse.Id == 0) ? null : warehouseRepository.FindById(x.Warehouse.Id),
						System = systemOfMeasurementRepository.GetSystemByUnit(x.Unit.Id),
						UnitId = x.Unit.Id,
						Price = x.Price,
						CashDiscount = product.IsSoldBySizeAndColor ? default : x.CashDiscount,
						DiscountRate = x.DiscountPercentage / 100,
						From = x.From,
						To = x.To
					})
					.Where(x => x.Warehouse != null || x.Warehouse == null && x.IsForAllWarehouses)
					.Where(x => x.System != null && x.System.GetUnit(x.UnitId) != null)
					.Select(x => new PurchaseCondition(x.Warehouse, x.System.GetUnit(x.UnitId), x.Price, x.DiscountRate, x.CashDiscount, x.From, x.To))
					.ToArray();

				rs.SetPurchaseConditions(newConditions);

				regularSupplierRepository.Save(rs);
			}
		}
	}

	void UpdatePurchaseOptions(ProductForEditionDTO data, Product product)
	{
		product.StockControlMode = data.StockControlMode;
		// These are cleared first, so origins that do not set them leave them null.
		product.PurchaseUnit = null;
		product.ProductionUnit = null;
		product.PurchaseVat = null;

		if (data.Origin == ProductOrigin.Purchase)
		{
			product.PurchaseVat = vatRepository.FindById(data.PurchaseVat.Id);
			SystemOfMeasurement purchaseSystem = systemOfMeasurementRepository.GetSystemByUnit(data.PurchaseUnit.Id);
			product.StockUnit = purchaseSystem.BaseUnit;
			product.PurchaseUnit = purchaseSystem.GetUnit(data.PurchaseUnit.Id);
			return;
		}

		if (data.Origin == ProductOrigin.RecipeManual)
		{
			// Manual recipes take their stock unit from the production unit's system. The purchase
			// unit is kept only when internal orders are enabled, and it is resolved in that same
			// system.
			SystemOfMeasurement productionSystem = systemOfMeasurementRepository.GetSystemByUnit(data.ProductionUnit.Id);
			product.StockUnit = productionSystem.BaseUnit;
			product.ProductionUnit = productionSystem.GetUnit(data.ProductionUnit.Id);
			// IsEnabledForInternalOrders is assigned only in this branch; other origins leave it
			// as it was.
			product.IsEnabledForInternalOrders = data.IsEnabledForInternalOrders;
			product.PurchaseVat = vatRepository.FindById(data.PurchaseVat.Id);

			if (data.IsEnabledForInternalOrders)
			{
				product.PurchaseUnit = productionSystem.GetUnit(data.PurchaseUnit.Id);
			}
		}
		else
		{
			// Any other origin uses the base unit of the selected system of measurement.
			product.StockUnit = systemOfMeasurementRepository.FindById(data.SystemOfMeasurement.Id).BaseUnit;
		}
	}

	void UpdateIngredients(ProductForEditionDTO data, Product product)
	{
		// Actualiza
		product.Recipe.Clear();

		// The recipe is cleared and rebuilt from the DTO, with each ingredient loaded by id and
		// the shrink percentage divided by 100.
		data.Recipe.RecipeItems.Each(x => { product.Recipe.Add(productRepository.FindProductById(x.Ingredient.Id), x.QuantityInSaleUnit, x.ShrinkPercentage / 100); });

		product.Recipe.Notes = data.Recipe.Notes;
		// Unit id 0 means the recipe has no unit.
		product.Recipe.Unit = data.Recipe.Unit.Id != 0 ? systemOfMeasurementRepository.GetSystemByUnit(data.Recipe.Unit.Id).GetUnit(data.Recipe.Unit.Id) : null;
	}

	/// <summary>
	/// Category ids the repository cannot find are dropped.
	/// </summary>
	IEnumerable<Category> GetCategories(ProductForEditionDTO data) => data.Categories.Select(c => categoryRepository.FindById(c.Id)).Where(x => x != null).ToArray();

	/// <summary>
	/// Partitions formats by id; DTO formats with id 0 match no persisted format and are handled
	/// only by GetFormatsToCreate.
	/// </summary>
	IEnumerable<SaleFormat> GetFormatsToDelete(IEnumerable<SaleFormat> currentFormats, IEnumerable<SaleFormatForEditionDTO> newFormats) =>
		currentFormats.Where(currentFormat => !newFormats.Any(newFormat => newFormat.Id == currentFormat.Id)).ToArray();

	IEnumerable<SaleFormatForEditionDTO> GetFormatsToCreate(IEnumerable<SaleFormatForEditionDTO> newFormats) => newFormats.Where(x => x.Id == 0).ToArray();

	IEnumerable<SaleFormat> GetFormatsToUpdate(IEnumerable<SaleFormat> currentFormats, IEnumerable<SaleFormatForEditionDTO> newFormats) =>
		currentFormats.Where(currentFormat => newFormats.Any(newFormat => newFormat.Id == currentFormat.Id)).ToArray();

	/// <summary>
	/// Priority is the DTO's position in the submitted list, so the first format gets 0.
	/// </summary>
	int GetPriority(IEnumerable<SaleFormatForEditionDTO> saleFormats, SaleFormatForEditionDTO dto) => saleFormats.ToList().IndexOf(dto);
}
