/*
 * Builds the product edit-screen DTO by combining a product's own fields with reference data from
 * many repositories, each item converted by a matching mapper. Map is the single entry point: it
 * gathers stock figures, the data sheet, price lists, sale formats, units, VAT rates, suppliers,
 * allergens, tags and storage options, then assembles one ProductForEditionDTO. The private
 * helpers choose a default when the product has no unit or VAT, expand storage options per
 * warehouse (or per warehouse, size and colour), and map sale formats with their addin roles.
 * Repositories are queried afresh on every call. Server settings are the one exception: they are
 * loaded once in the constructor and reused by Map, while MapAddinRoles reloads them on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Licensing;



namespace CALVILIO.POS.Server.Mappers.Impl
{
	/// <summary>
	/// Read-only mapper that is only ever read from; every call to Map re-reads the repositories,
	/// so one instance can serve many products in turn.
	/// </summary>
	public class ProductToProductForEditionDTOMapper : IMapper<Product, ProductForEditionDTO>
	{
		private readonly ISaleFormatRepository               saleFormatRepository;
		private readonly IPreparationTypeRepository          preparationTypeRepository;
		private readonly IProductLoader                      productLoader;
		private readonly IVatRepository                      vatRepository;
		private readonly IFamilyRepository                   familyRepository;
		private readonly IWarehouseRepository                warehouseRepository;
		private readonly IPriceListRepository                priceListRepository;
		private readonly ICustomerSpecialPriceRepository     specialPriceRepository;
		
		private readonly IPriceListMapper                    priceListMapper;
		private readonly IMapper<SaleFormat, SaleFormatInListDTO> saleFormatInListMapper;
		private readonly IMapper<Vat, VatDTO>                vatMapper;
		private readonly IMapper<Family, FamilyInListDTO>    familyMapper;
		private readonly IStyleMapper                        styleMapper;
		private readonly IMapper<PreparationType, PreparationTypeDTO> preparationTypeMapper;
		private readonly IMapper<PreparationOrder, PreparationOrderDTO> preparationOrderMapper;
		private readonly IMapper<ProductDataSheet, ProductDataSheetForEditionDTO> dataSheetMapper;
		private readonly IPreparationOrderRepository         preparationOrderRepository;
		private readonly IStockService                       stockService;
		/// <summary>
		/// Loaded again on every MapAddinRoles call, so a change to the sale-formats module setting
		/// takes effect without rebuilding this mapper.
		/// </summary>
		private readonly IObjectPersister<ServerSettings>    settingsStore;
		private readonly IMapper<SystemOfMeasurement, SystemOfMeasurementForProductDTO> systemOfMeasurementMapper;
		private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper;
		private readonly ISystemOfMeasurementRepository      systemUnitsRepository;
		private readonly IProductDataSheetRepository         dataSheetRepository;
		private readonly IRegularSupplierRepository          regularSupplierRepository;
		private readonly IMapper<Warehouse, WarehouseInListDTO>warehouseMapper;

		/// <summary>
		/// Snapshot taken once at construction; Map uses its EnableStockModule flag, so later
		/// changes to that flag are not seen by an existing instance.
		/// </summary>
		private readonly ServerSettings                      settings;
		/// <summary>
		/// Its LicenseType decides whether stock-module defaults apply and whether StockControlMode
		/// is reported at all.
		/// </summary>
		private readonly LicenseContainer                    licenseContainer;
		private readonly IAllergenRepository                 allergenRepository;
		private readonly IMapper<Allergen, AllergenInListDTO>allergenMapper;
		private readonly IDigitalMenuItemTextualInfoRepository textualInfoRepository;
		private readonly IMapper<DigitalMenuItemTextualInfo, DigitalMenuItemExtraInfoForEditionDTO>extraInfoMapper;
		private readonly IProductTagRepository               tagRepository;
		private readonly IMapper<ProductTag, ProductTagInListDTO>tagMapper;
		private readonly IMapper<Product, RecipeForEditionDTO> recipeMapper;
		private readonly ITranslatableStringDAO              translatableStringDAO;
		private readonly IMapper<Size, SizeDTO>              sizeMapper;
		private readonly IMapper<Color, ColorDTO>            colorMapper;
		private readonly ISizeRepository                     sizeRepository;
		private readonly IColorRepository                    colorRepository;
		private readonly IMapper<ProductBarcode, ProductBarcodeDTO> productBarcodeMapper;
		private readonly IMapper<CustomerSpecialPrice[], CustomerSpecialPriceForSaleFormatEditionDTO[]> customerSpecialPriceMapper;

		/// <summary>
		/// Stores every dependency as given and performs no other work than one settings load, so
		/// construction does no repository reads.
		/// </summary>
		public ProductToProductForEditionDTOMapper(ISaleFormatRepository saleFormatRepository, IProductLoader productLoader, IPreparationTypeRepository preparationTypeRepository, IVatRepository vatRepository, IFamilyRepository familyRepository, IWarehouseRepository warehouseRepository, IPriceListRepository priceListRepository, IMapper<SaleFormat, SaleFormatInListDTO> saleFormatInListMapper, IStyleMapper styleMapper, IMapper<Vat, VatDTO> vatMapper, IMapper<Family, FamilyInListDTO> familyMapper, IPriceListMapper priceListMapper, IMapper<PreparationType, PreparationTypeDTO> preparationTypeMapper, IStockService stockService, 
			IMapper<PreparationOrder, PreparationOrderDTO> preparationOrderMapper, 
			IPreparationOrderRepository preparationOrderRepository, 
			IObjectPersister<ServerSettings> settingsStore, IMapper<SystemOfMeasurement, SystemOfMeasurementForProductDTO> systemOfMeasurementMapper, IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper, ISystemOfMeasurementRepository systemUnitsRepository, 
			IMapper<ProductDataSheet, ProductDataSheetForEditionDTO> dataSheetMapper, IProductDataSheetRepository dataSheetRepository, IRegularSupplierRepository regularSupplierRepository, IMapper<Warehouse, WarehouseInListDTO> warehouseMapper, IObjectPersister<ServerSettings> persister, LicenseContainer licenseContainer, IAllergenRepository allergenRepository, IMapper<Allergen, AllergenInListDTO> allergenMapper, IMapper<DigitalMenuItemTextualInfo, DigitalMenuItemExtraInfoForEditionDTO> extraInfoMapper, IDigitalMenuItemTextualInfoRepository textualInfoRepository, IProductTagRepository tagRepository, IMapper<ProductTag, ProductTagInListDTO> tagMapper, IMapper<Product, RecipeForEditionDTO> recipeMapper, ITranslatableStringDAO translatableStringDAO, IMapper<Color, ColorDTO> colorMapper, IMapper<Size, SizeDTO> sizeMapper, ISizeRepository sizeRepository, IColorRepository colorRepository, ICustomerSpecialPriceRepository specialPriceRepository, IMapper<ProductBarcode, ProductBarcodeDTO> productBarcodeMapper, IMapper<CustomerSpecialPrice[], CustomerSpecialPriceForSaleFormatEditionDTO[]> customerSpecialPriceMapper)
		{
			this.saleFormatRepository      = saleFormatRepository                ;
			this.settingsStore             = settingsStore                       ;
			this.systemOfMeasurementMapper = systemOfMeasurementMapper           ;
			this.unitMapper                = unitMapper                          ;
			this.systemUnitsRepository     = systemUnitsRepository               ;
			this.preparationOrderRepository= preparationOrderRepository          ;
			this.preparationOrderMapper    = preparationOrderMapper              ;
			this.stockService              = stockService                        ;
			this.preparationTypeRepository = preparationTypeRepository           ;
			this.productLoader             = productLoader                       ;
			this.priceListMapper           = priceListMapper                     ;
			this.priceListRepository       = priceListRepository                 ;
			this.familyMapper              = familyMapper                        ;
			this.dataSheetMapper           = dataSheetMapper                     ;
			this.dataSheetRepository       = dataSheetRepository                 ;
			this.regularSupplierRepository = regularSupplierRepository           ;
			this.warehouseMapper           = warehouseMapper                     ;
			this.licenseContainer          = licenseContainer                    ;
			this.allergenRepository        = allergenRepository                  ;
			this.allergenMapper            = allergenMapper                      ;
			this.extraInfoMapper           = extraInfoMapper                     ;
			this.textualInfoRepository     = textualInfoRepository               ;
			this.tagRepository             = tagRepository                       ;
			this.tagMapper                 = tagMapper                           ;
			this.recipeMapper              = recipeMapper                        ;
			this.translatableStringDAO     = translatableStringDAO               ;
			this.colorMapper               = colorMapper                         ;
			this.sizeMapper                = sizeMapper                          ;
			this.sizeRepository            = sizeRepository                      ;
			this.colorRepository           = colorRepository                     ;
			this.specialPriceRepository    = specialPriceRepository              ;
			this.productBarcodeMapper      = productBarcodeMapper                ;
			this.customerSpecialPriceMapper= customerSpecialPriceMapper          ;
			this.vatMapper                 = vatMapper                           ;
			this.styleMapper               = styleMapper                         ;
			this.saleFormatInListMapper    = saleFormatInListMapper              ;
			this.familyRepository          = familyRepository                    ;
			this.warehouseRepository       = warehouseRepository                 ;
			this.vatRepository             = vatRepository                       ;
			this.preparationTypeMapper     = preparationTypeMapper               ;
			this.dataSheetRepository       = dataSheetRepository                 ;
			this.dataSheetMapper           = dataSheetMapper                     ;

			// Loaded through the persister argument and kept in the settings field; the separate
			// settingsStore field is what MapAddinRoles reads later.
			settings = persister.Load(); 
		}

		/// <summary>
		/// Gathers every piece first and then builds the DTO in one initializer, so any repository
		/// or mapper failure aborts the whole map and no partial DTO is returned.
		/// </summary>
		public ProductForEditionDTO Map(Product source)
		{
			// Global stock figures supply GlobalStock and the last input date and price;
			// per-warehouse stock comes separately from the storage-option helpers.
			var stockInfo                 = stockService.GetGlobalStockInfo(source.Id);
			// When the product has no stored data sheet, a blank one bound to the product is built
			// in memory so dataSheetMapper always receives an instance.
			var dataSheet                 = dataSheetRepository.FindByProduct(source.Id) ?? new ProductDataSheet("", Guid.Empty, source);
			// Loaded once and passed to every sale format, so each format's Prices are computed
			// against the same set of price lists.
			var priceLists                = priceListRepository.FindAll();
			// For an unsaved product this yields one synthetic base format; otherwise it yields
			// the stored formats in priority order.
			var saleFormats               = GetSaleFormats(source, priceLists);
			// Every known system of measurement is mapped up front; the unit helpers below search
			// these DTOs rather than the repository.
			var existingSystemsOfMeasurement = systemUnitsRepository.FindAll().Select(systemOfMeasurementMapper.Map).ToArray();
			// The last argument is true only when the stock module is enabled in settings and the
			// license is not Regular; with it false, the helpers fall back to the first system
			// that has units.
			var systemOfMeasurement       = GetSystemOfMeasurement(source.StockUnit            , existingSystemsOfMeasurement, settings.EnableStockModule && licenseContainer.LicenseType != LicenseType.Regular);
			var purchaseUnit              = GetUnit               (source.PurchaseUnit          , existingSystemsOfMeasurement, settings.EnableStockModule && licenseContainer.LicenseType != LicenseType.Regular);
			var productionUnit            = GetUnit               (source.ProductionUnit        , existingSystemsOfMeasurement, settings.EnableStockModule && licenseContainer.LicenseType != LicenseType.Regular);
			// Only enabled VAT rates are offered, and the same filtered array drives the
			// single-rate default in GetVat.
			var existingVats              = vatRepository.FindAll().Where(v => v.Enabled).Select(v => vatMapper.Map(v)).ToArray();
			// Sale and purchase VAT share GetVat, so both get the same default when unset and
			// exactly one rate is enabled.
			var vat                       = GetVat(source.Vat, existingVats);
			var purchaseVat               = GetVat(source.PurchaseVat, existingVats);
			// Sorting by Priority and then Id keeps the supplier order stable when two suppliers
			// share a priority.
			var regularSuppliers          = regularSupplierRepository.FindByProductId(source.Id).OrderBy(x => x.Priority).ThenBy(x=>x.Id).Select(MapRegularSupplier).ToArray();
			var allergens                 = allergenRepository.FindAll().Select(allergenMapper.Map).ToArray();
			// Both the full allergen list and the product's own allergens go through the same
			// mapper, so the edit screen can match selections against the available list.
			var productAllergens          = source.Allergens.Select(allergenMapper.Map).ToArray();
			var tags                      = tagRepository.FindAll().Select(tagMapper.Map).ToArray();
			var productTags               = source.Tags.Select(tagMapper.Map).ToArray();
			// A product with no stored digital-menu text gets an empty info object, so
			// extraInfoMapper is never handed null.
			var textualInfo               = textualInfoRepository.FindBy(source) ?? new DigitalMenuItemTextualInfo();
			// The initializer below reads indexes 0 to 4 directly, so LabelLines must hold at
			// least five entries or mapping throws.
			var labelLines                = source.LabelLines;
			// Regular options carry one entry per warehouse and use only stock rows with no size
			// and no colour; the size-and-colour options use rows where both are set.
			var regularOptions            = GetRegularStorageOptions(source);
			var sizeAndColorOptions       = GetSizeAndColorStorageOptions(source);

			// Cost prices follow regularOptions, so they come in warehouse-repository order with
			// one entry per warehouse; in Global cost mode the DTO takes the first of them as
			// GlobalCostPrice, which needs at least one warehouse to exist.
			var costPrices                = regularOptions
				                .Select(x=>new CostPriceByWarehouseDTO()
				                    {
									    CostPrice = source.GetCostPrice(x.Warehouse.Id), 
									    WarehouseName = x.Warehouse.Name, 
									    WarehouseId = x.Warehouse.Id 
								    }).ToArray();

			// Categories for the product are chosen from this loaded list by Id, so the selected
			// entries are the same objects as those in ExistingCategories.
			var categories                = productLoader.FindCategories();
			
			// StockControlMode is forced to No under a Regular license whatever the product
			// stores. DisablePrintIfPriceIsZero is true only for the IfHasPrice print mode.
			// AskBeforeNotifyQuantityChanged is true only for AskBeforeNotifyKitchenPrinters. A
			// product without a stock product, or whose stock product is not found by id, gets an
			// empty ProductInListDTO. Sizes, colours and their available lists are ordered by
			// Priority.
			var result =	new ProductForEditionDTO
							{
								Id                              = source.Id        ,                                 
								Name                            = translatableStringDAO.Load(DBTranslationKeys.ProductName(source.Id), source.Name),
								RegularBarcodes                 = source.GetRegularBarcodes().Select(x => x.Value).ToArray(),
								SizingAndColorBarcodes          = source.GetSizingAndColorBarcodes().Select(productBarcodeMapper.Map).ToArray(),
								PriceLookUpCode                 = source.PriceLookUpCode	   ,                                 
								UseAsDirectSale                 = source.UseAsDirectSale       ,                                   
								StockControlMode                = licenseContainer.LicenseType == LicenseType.Regular ? StockControlMode.No : source.StockControlMode, 
								SystemOfMeasurement             = systemOfMeasurement          ,                                   
								ProductionUnit                  = productionUnit               ,                                 
								PurchaseUnit                    = purchaseUnit                 ,                                 
								ExistingSystemsOfMeasurement    = existingSystemsOfMeasurement,                                      
								GlobalStock                     = stockInfo.Quantity           ,                                      
								RegularStorageOptions           = regularOptions               ,                                   
								SizeAndColorStorageOptions      = sizeAndColorOptions          ,                                   
								LastInputDate                   = stockInfo.LastInputDate      ,                                   
								LastInputPrice                  = stockInfo.LastInputPrice     ,                                   
								Categories                      = categories.Where(c=>c.Id.IsIn(source.GetCategories().Select(x=>x.Id).ToArray()))
								    .ToArray()                                       ,
								ExistingCategories              = categories                   ,       
								Vat                             = vat                          ,                                      
								PurchaseVat                     = purchaseVat                  ,                                   
								ExistingVats                    = existingVats                 ,                                      
								Family                          = familyMapper.Map(source.Family),                                       
								ExistingFamilies                = familyRepository.FindAll().Select(f=>familyMapper.Map(f)).ToArray(),             
								PreparationType                 = preparationTypeMapper.Map(source.PreparationType),                                         
								ExistingPreparationTypes        = preparationTypeRepository.FindAll().Select(x=>preparationTypeMapper.Map(x)).ToArray(),          
								PreparationOrder                = preparationOrderMapper.Map(source.PreparationOrder),                                       
								ExistingPreparationOrders       = preparationOrderRepository.FindAll().Select(x => preparationOrderMapper.Map(x)).ToArray(),       
								ExistingOrigins                 = Enum.GetValues(typeof(ProductOrigin)).Cast<ProductOrigin>().ToArray(),             
								Origin                          = source.Origin                ,                                 
								Recipe                          = recipeMapper.Map(source),            
								IsSoldByWeight                  = source.IsSoldByWeight        ,                                      
								DisablePrintIfPriceIsZero       = source.PrintMode == ProductPrintMode.IfHasPrice,                                            
								Suppliers                       = regularSuppliers               ,                                      
								ExistingSuppliers               = productLoader.FindExistingSuppliers(),             
								SaleFormats                     = saleFormats                  ,                                      
								AskForPreparationNotes          = source.AskForPreparationNotes,                                  
								AskBeforeNotifyQuantityChanged  = source.OnQuantityChanged == OnProductQuantityChanged.AskBeforeNotifyKitchenPrinters,                                          
								MainBarCode                     = source.MainBarcode           ,                                      
								UpcomingDeliveries              = stockService.GetUpcomingDeliveries(source.Id).ToArray(),             
								ExistingUsePreparationTypes     = Enum.GetValues(typeof(UsePreparationType)).Cast<UsePreparationType>().ToArray(), 
								HasRestrictedAvailability       = source.HasRestrictedAvailability,
								ResetAvailabilityQuantity       = source.ResetAvailabilityQuantity,
								DataSheet                       = dataSheetMapper.Map(dataSheet),
								ExistingAllergens               = allergens,
								Allergens                       = productAllergens,
								ExistingTags                    = tags,
								Tags                            = productTags,
								HasLotControl                   = source.HasLotControl,
								HasLotControlOnSale             = source.HasLotControlOnSale,
								AutomaticLotNeverExpire         = source.AutomaticLotNeverExpire,
								GenerateAutomaticLot            = source.GenerateAutomaticLot,
								AutomaticLotExpirationInDays    = source.AutomaticLotExpirationInDays,
								ExtraInfo                       = extraInfoMapper.Map(textualInfo),
								AllowCustomNoteInDigitalMenu    = source.AllowCustomNoteInDigitalMenu,
								LabelLine1                      = labelLines[0],
								LabelLine2                      = labelLines[1],
								LabelLine3                      = labelLines[2],
								LabelLine4                      = labelLines[3],
								LabelLine5                      = labelLines[4],
								CostPrices                      = costPrices,
								CostPriceMode                   = source.CostPriceMode,
								ExistingCostPriceModes          = Enum.GetValues(typeof(CostPriceMode)).Cast<CostPriceMode>().ToArray(),
								GlobalCostPrice                 = source.CostPriceMode == CostPriceMode.Global ? costPrices.First().CostPrice : decimal.Zero,
			                    StockProduct                    = source.StockProduct == null ? new ProductInListDTO() : 
									(productLoader.FindProductsByIds(source.StockProduct.Id.AsArray(), false).SingleOrDefault() ?? new ProductInListDTO()),
								AdjustIngredientsOnSale         = source.AdjustIngredientsOnSale,
								IsSoldBySizeAndColor            = source.IsSoldBySizeAndColor,
								Sizes                           = source.Sizes.OrderBy(x => x.Priority).Select(sizeMapper.Map).ToArray(),
								Colors                          = source.Colors.OrderBy(x => x.Priority).Select(colorMapper.Map).ToArray(),
								ExistingSizes                   = sizeRepository.FindAll().OrderBy(x => x.Priority).Select(sizeMapper.Map).ToArray(),
								ExistingColors                  = colorRepository.FindAll().OrderBy(x => x.Priority).Select(colorMapper.Map).ToArray(),
								ShelfInfoActualQuantity         = source.ShelfInfo.ActualQuantity,
								ShelfInfoReferenceQuantity      = source.ShelfInfo.ReferenceQuantity,
								ShelfInfoReferenceUnits         = source.ShelfInfo.ReferenceUnits,
			                    IsEnabledForInternalOrders      = source.IsEnabledForInternalOrders
							};
			return result;
		}

		/// <summary>
		/// Returns the product's own VAT when it has one; otherwise it preselects a rate only when
		/// the choice is unambiguous.
		/// </summary>
		private VatDTO GetVat(Vat vat, VatDTO[] existingVats)
		{
			// Vat.Null marks an unset VAT, so it is compared by Equals rather than by a null
			// check.
			if (!Equals(vat, Vat.Null))
			{
				return vatMapper.Map(vat);
			}

			// Example: unset VAT with exactly one enabled rate returns that rate's DTO; with zero
			// or two enabled rates it returns the mapped Vat.Null, leaving the user to choose.
			return existingVats.Length == 1 ? existingVats[0] : vatMapper.Map(Vat.Null);
		}

		/// <summary>
		/// Picks the system of measurement to show: the one containing the product's stock unit,
		/// else a default that depends on whether the stock module is active.
		/// </summary>
		private static SystemOfMeasurementForProductDTO GetSystemOfMeasurement             (UnitOfMeasurement stockUnit, SystemOfMeasurementForProductDTO[] existingSystemOfMeasurements, bool stockModuleIsEnabled)
		{
			if (stockUnit != null)
			{
				// Single throws unless exactly one mapped system lists a unit with the stock
				// unit's Id, so a unit shared by two systems or missing from all of them fails the
				// whole map.
				return existingSystemOfMeasurements.Single(x => x.Units.Any(unit => unit.Id == stockUnit.Id));
			}

			// With the stock module off and any systems present, the first system that has units
			// is chosen; First throws if systems exist but none has a unit.
			if ( !stockModuleIsEnabled && existingSystemOfMeasurements.Length > 0)
			{
				return existingSystemOfMeasurements.First(som=>som.Units.Length > 0);
			}

			// Reached when the stock module is active or no systems exist. Example: one system
			// returns it, while zero or three systems return an empty DTO so nothing is
			// preselected.
			return existingSystemOfMeasurements.Length == 1 ? 
				existingSystemOfMeasurements[0] : 
				new SystemOfMeasurementForProductDTO();
		}


		/// <summary>
		/// Same defaulting rules as GetSystemOfMeasurement, applied to purchase and production
		/// units; a set unit is mapped directly and is not checked against the known systems.
		/// </summary>
		private UnitOfMeasurementDTO  GetUnit             (UnitOfMeasurement unit     , SystemOfMeasurementForProductDTO[] existingSystemOfMeasurements, bool stockModuleIsEnabled)
		{
			if (unit != null)
			{
				return unitMapper.Map(unit);
			}

			// Flattens the units of every system, so the single-unit test below counts units
			// across all systems, not systems.
			var existingUnits = existingSystemOfMeasurements.SelectMany(x => x.Units).ToArray();

			// Because existingUnits is non-empty here, at least one system has units and First
			// cannot throw; the first unit of that first non-empty system is returned.
			if (!stockModuleIsEnabled && existingUnits.Length > 0)
			{
				return existingSystemOfMeasurements.First(som => som.Units.Length > 0).Units[0];
			}

			// Example: the stock module is on and two systems hold one unit and zero units; that
			// one unit is returned, while two units in total give an empty DTO.
			return existingUnits.Length == 1 ?
				existingUnits[0] :
				new UnitOfMeasurementDTO();
		}

		/// <summary>
		/// Produces one storage-option DTO for every warehouse, size and colour combination,
		/// warehouses outermost; for example, 2 warehouses, 3 sizes and 2 colours give 12 entries.
		/// </summary>
		private StorageOptionsDTO[] GetSizeAndColorStorageOptions(Product source)
		{
			var sizes                     = source.Sizes;
			var colors                    = source.Colors;
			var warehouses                = warehouseRepository.FindAll();
			// Stock is requested for all warehouses, and only rows where both size and colour are
			// set are kept; rows with just one of them set appear in neither this list nor the
			// regular one.
			var stocks                    = stockService.GetCurrentStock(null, source.Id).Where(x => x.Size.Id != 0 && x.Color.Id != 0).ToArray();

			// A product with no sizes or no colours yields an empty array, whatever the number of
			// warehouses.
			var result = warehouses.SelectMany(warehouse =>
				sizes.SelectMany(size =>
					colors.Select(color =>
					{
						// The product returns storage settings for the combination;
						// HasSizeAndColor on the result decides below whether its own size and
						// colour or the loop's are reported.
						var options       = source.GetStorageOptions(warehouse, size, color);
						// A combination with no stock row shows 0; SingleOrDefault throws if the
						// stock service returns two rows for the same warehouse, size and colour.
						var currentStock  = stocks.SingleOrDefault(x => x.WarehouseId == warehouse.Id && x.Size.Id == size.Id && x.Color.Id == color.Id)?.Stock ?? 0;
						var dto           = new StorageOptionsDTO
						{
							CurrentStock = currentStock,
							Location     = options.Location,
							MaxStock     = options.MaxStock,
							MinStock     = options.MinStock,
							Warehouse    = new WarehouseInListDTO
							{
								Id   = warehouse.Id,
								Name = warehouse.Name
							},
							Color = options.HasSizeAndColor ? 
							new ColorDTO { Id = options.Color.Id, Name = options.Color.Name, Value = options.Color.Value }
							:
							new ColorDTO { Id = color.Id, Name = color.Name, Value = color.Value },
							Size = options.HasSizeAndColor ? 
							new SizeDTO { Id = options.Size.Id, Name = options.Size.Name } 
							:
							new SizeDTO { Id = size.Id, Name= size.Name}
						};
						return dto;
					}
				))
			).ToArray();

			return result;

		}

		/// <summary>
		/// Produces exactly one storage-option DTO per warehouse for the product without size or
		/// colour, in repository order; cost prices in Map depend on that order.
		/// </summary>
		private StorageOptionsDTO[] GetRegularStorageOptions(Product source)
		{
			var warehouses = warehouseRepository.FindAll();
			// Only rows with no size and no colour count as regular stock, so sized or coloured
			// quantities never add to these figures.
			var stocks     = stockService.GetCurrentStock(null, source.Id).Where(x => x.Size.Id == 0 && x.Color.Id == 0).ToArray();
			var result     = warehouses.Select(warehouse =>
			{
				// Size.Null and Color.Null ask for the product's plain, non-variant storage
				// settings.
				var options      = source.GetStorageOptions(warehouse, Size.Null, Color.Null);
				// A warehouse with no stock row shows 0; two rows for one warehouse make
				// SingleOrDefault throw.
				var currentStock = stocks.SingleOrDefault(x => x.WarehouseId == warehouse.Id)?.Stock ?? 0;
				// The warehouse Id and name come from the returned options, not from the loop
				// variable.
				var dto          = new StorageOptionsDTO
				{
					CurrentStock = currentStock,
					Location     = options.Location,
					MaxStock     = options.MaxStock,
					MinStock     = options.MinStock,
					Warehouse    = new WarehouseInListDTO
					{
						Id   = options.Warehouse.Id,
						Name = options.Warehouse.Name
					}
				};
				return dto;
			}).ToArray();

			return result;
		}

		/// <summary>
		/// Returns the sale formats to edit, always as a non-empty array for an unsaved product.
		/// </summary>
		private SaleFormatForEditionDTO[] GetSaleFormats                   (Product source, IEnumerable<PriceList> priceLists)
		{
			// Id 0 marks a product that has not been stored yet, so it has no stored sale formats
			// to load.
			if (source.Id == 0)
			{
				// A base format named after the product, with a style built from that name and no
				// addin roles, is created here and not read from the repository, so the new
				// product opens with one format ready to price.
				var saleFormat = SaleFormat.Base(source, source.Name, true, false, new Style(source.Name), new AddinRole[0]);
				return new [] { MapToSaleFormatForEdition(saleFormat, priceLists) };
			}

			// Stored formats are shown in ascending Priority, and each is mapped against the same
			// price lists.
			return saleFormatRepository.FindByProduct(source)
									   .OrderBy(x => x.Priority)
									   .Select(x => MapToSaleFormatForEdition(x, priceLists))
									   .ToArray();
		}

		/// <summary>
		/// Flattens a supplier link into its Id, fiscal name, supplier references with their units,
		/// and purchase conditions.
		/// </summary>
		private RegularSupplierDTO MapRegularSupplier(RegularSupplier regularSupplier)
		{
			// DiscountRate is held as a fraction and shown as a percentage, so 0.15 becomes 15; a
			// condition with no warehouse keeps a null Warehouse rather than an empty DTO.
			return new RegularSupplierDTO
			{
				SupplierId        = regularSupplier.Supplier.Id,
				SupplierFiscalName= regularSupplier.Supplier.FiscalName,
				References        = regularSupplier.GetReferences().Select(x => 
					new SupplierReferenceDTO
					{
					    SupplierReference = x.Reference,
						UnitId            = x.Unit.Id,
						UnitName          = x.Unit.Name
					}).ToArray(),
                Conditions        = regularSupplier.GetPurchaseConditions().Select(x => 
					new PurchaseSupplierConditionDTO
					{
						CashDiscount      = x.CashDiscount,
						DiscountPercentage= x.DiscountRate * 100,
						From              = x.FromDate,
						To                = x.ToDate,
						Price             = x.Price,
						Unit              = unitMapper.Map(x.Unit),
						Warehouse         = x.Warehouse != null ? warehouseMapper.Map(x.Warehouse) : null,
				    }).ToArray()
			};
		}

		/// <summary>
		/// Maps one sale format, loading translatable texts and customer special prices by the
		/// format's Id.
		/// </summary>
		private SaleFormatForEditionDTO MapToSaleFormatForEdition         (SaleFormat saleFormat, IEnumerable<PriceList> priceLists)
		{
			// Special prices are read per format, so a product with several formats runs one
			// repository query per format.
			var specialPrices                  = specialPriceRepository.FindBySaleFormatId(saleFormat.Id).ToArray();

			// Name, style text, document text and preparation text are each loaded by their own
			// translation key, with the format's stored value passed as the default.
			return new SaleFormatForEditionDTO
			{
				Id                             = saleFormat.Id                        ,
				Name                           = translatableStringDAO.Load(DBTranslationKeys.SaleFormatName(saleFormat.Id), saleFormat.Name),
				Style                          = styleMapper.Map(DBTranslationKeys.SaleFormatStyleText(saleFormat.Id), saleFormat.Style),
				Ratio                          = saleFormat.Ratio                     ,
				SaleableAsAddin                = saleFormat.SaleableAsAddin           ,
				SaleableAsMain                 = saleFormat.SaleableAsMain            ,
				Prices                         = priceListMapper.Map(priceLists, saleFormat.Id)   ,
				AddinRoles                     = MapAddinRoles(saleFormat.GetAddinRoles()),
				DocumentText                   = translatableStringDAO.Load(DBTranslationKeys.SaleFormatDocumentText(saleFormat.Id), saleFormat.DocumentText),
				PreparationText                = translatableStringDAO.Load(DBTranslationKeys.SaleFormatPreparationText(saleFormat.Id), saleFormat.PreparationText),
				AskForAddins                   = saleFormat.AskForAddins,
				SpecialPrices                  = customerSpecialPriceMapper.Map(specialPrices),
				PreparationTimeInMinutes	   = saleFormat.PreparationTimeInMinutes,
				PreparationTimeWarningMinutes  = saleFormat.PreparationTimeWarningMinutes
			};
		}

		/// <summary>
		/// Maps the format's addin roles, or supplies one default role when there is nothing to
		/// edit and the sale-formats module is off.
		/// </summary>
		private AddinRoleForEditionDTO[] MapAddinRoles(IEnumerable<AddinRole> roles)
		{
			
			// Settings are reloaded here instead of using the settings field, so the current
			// EnableSaleFormatsModule value is used on each call.
			if (!roles.Any() && !settingsStore.Load().EnableSaleFormatsModule)
			{
				// The default role has Id 0, a localized name used for both name and style text,
				// Min 0, Max 1, FromMain preparation and no addins.
				return new AddinRoleForEditionDTO { 
						Id                 = 0,  
					    Name               = new TranslatableStringDTO { DefaultValue = Localize.Text(Res.Msg.MSG_DEFAULT_ADDIN_ROLE_NAME) }, 
						Style              = new StyleForEditionDTO { Text = new TranslatableStringDTO { DefaultValue = Localize.Text(Res.Msg.MSG_DEFAULT_ADDIN_ROLE_NAME) } }, 
						Min                = 0, 
					    Max                = 1, 
						UsePreparationType = UsePreparationType.FromMain, 
						AdditionMode       = AddinRoleAdditionMode.UseSameAddinForAll,  
						Addins             = new SaleFormatInListDTO[0]
				}.AsArray();
			}

			// With the module enabled and no roles, this returns an empty array; otherwise each
			// role keeps its Id, limits, modes and addins, with its name and style text loaded by
			// the role's Id.
			return roles.Select(role => new AddinRoleForEditionDTO
							  	{
									Id                 = role.Id,
									Name               = translatableStringDAO.Load(DBTranslationKeys.AddinRoleName(role.Id), role.Name),
								 	Style              = styleMapper.Map(DBTranslationKeys.AddinRoleStyleText(role.Id), role.Style),
								    Min                = role.Min,
									Max                = role.Max,
									UsePreparationType = role.UsePreparationType,
									AdditionMode       = role.AdditionMode,
									Addins             = role.GetAddins().Select(addin => saleFormatInListMapper.Map(addin)).ToArray()
								}
						   ).ToArray();
		}
	}
}
