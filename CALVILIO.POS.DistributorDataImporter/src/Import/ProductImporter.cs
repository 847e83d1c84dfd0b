/*
 * Imports distributor product rows into the catalogue through the current NHibernate unit of work.
 * Import first makes sure every price list, family, category, allergen and tag named in the data
 * exists, creating the missing ones, and then loads the remaining lookup sets once. For each
 * product row it finds or creates the sale format, and the product when needed, and passes them
 * with the resolved lookups to UpdateSaleFormat. It then flushes and evicts the format. Price
 * lists are detached from the session during the row loop and written back once at the end. The
 * lookup helpers throw ArgumentException naming the product when a VAT rate, unit, size or colour
 * cannot be resolved.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
    public partial class ProductImporter : IImporter
    {
        private readonly IProductRepository productRepository;
        private readonly IVatRepository vatRepository;
        private readonly IFamilyRepository familyRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly IAllergenRepository allergenRepository;
        private readonly IProductTagRepository productTagRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IImageImporter imageImporter;
        private readonly IPreparationTypeRepository preparationTypeRepository;
        private readonly IPreparationOrderRepository preparationOrderRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly ISystemOfMeasurementRepository systemOfMeasurementRepository;
        private readonly IProductDataSheetRepository dataSheetRepository;
        private readonly IAllergensUpdater allergensUpdater;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly ICostPriceCalculatorFactory costPriceCalculatorFactory;
        private readonly IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory;
        private readonly ISizeRepository sizeRepository;
        private readonly IColorRepository colorRepository;

        /// <summary>
        /// The costPriceProvider argument is accepted but not assigned to any field.
        /// </summary>
        public ProductImporter(
            IProductRepository productRepository, 
            IVatRepository vatRepository, 
            IFamilyRepository familyRepository, 
            ICategoryRepository categoryRepository,
            ISaleFormatRepository saleFormatRepository,
            ICostPriceProvider costPriceProvider,
            IPreparationTypeRepository preparationTypeRepository,
            IPriceListRepository priceListRepository,
            IPreparationOrderRepository preparationOrderRepository,
            ISystemOfMeasurementRepository systemOfMeasurementRepository,
            IProductDataSheetRepository dataSheetRepository, 
            IImageImporter imageImporter, 
            IAllergenRepository allergenRepository, 
            IAllergensUpdater allergensUpdater, 
            IProductTagRepository productTagRepository, 
            IWarehouseRepository warehouseRepository, 
            ICostPriceCalculatorFactory costPriceCalculatorFactory,
            IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory,
            ISizeRepository sizeRepository,
            IColorRepository colorRepository)
        {
            this.productRepository = productRepository;
            this.vatRepository = vatRepository;
            this.familyRepository = familyRepository;
            this.categoryRepository = categoryRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.preparationTypeRepository = preparationTypeRepository;
            this.priceListRepository = priceListRepository;
            this.preparationOrderRepository = preparationOrderRepository;
            this.systemOfMeasurementRepository = systemOfMeasurementRepository;
            this.dataSheetRepository = dataSheetRepository;
            this.imageImporter = imageImporter;
            this.allergenRepository = allergenRepository;
            this.allergensUpdater = allergensUpdater;
            this.productTagRepository = productTagRepository;
            this.warehouseRepository = warehouseRepository;
            this.costPriceCalculatorFactory = costPriceCalculatorFactory;
            this.storageAndBarcodeSettingsFactory = storageAndBarcodeSettingsFactory;
            this.sizeRepository = sizeRepository;
            this.colorRepository = colorRepository;
        }

        public void Import(DataToImport data, GlobalProgressTracker tracker)
        {
            // The five master-data imports run before any product row, so each row can resolve its
            // family, categories, allergens and tags from in-memory arrays. Those arrays hold both
            // the existing records and the ones just created.
            var priceLists = this.ImportPriceLists(data.GetPriceLists(), tracker).ToArray();
            var families = this.ImportFamilies(data.GetFamilies(), tracker).ToArray();
            var categories = this.ImportCategories(data.GetCategories(), tracker).ToArray();
            var allergens = this.ImportAllergens(data.GetAllergens(), tracker).ToArray();
            var tags = this.ImportTags(data.GetProductTags(), tracker).ToArray();
            var colors = colorRepository.FindAll().ToArray();
            var sizes = sizeRepository.FindAll().ToArray();

            // These lookups are loaded once and shared by every row. GetOrCreatePreparationOrder
            // and GetOrCreatePreparationType add new entries to the two preparation collections,
            // so later rows find items created by earlier rows.
            var vats = this.vatRepository.FindAll();
            var preparationTypes = this.preparationTypeRepository.FindAll();
            var preparationOrders = this.preparationOrderRepository.FindAll();
            var systems = this.systemOfMeasurementRepository.FindAll();
            var warehouses = warehouseRepository.FindAll();

            // HasFormat is called on each price list before it is evicted. Once evicted, the price
            // lists are no longer tracked by the session, so the per-row flushes do not write
            // their price changes; they are reattached and saved after the loop.
            priceLists.Each(x => x.HasFormat(0));
            priceLists.Each(x => UnitOfWork.CurrentSession.Evict(x));
            foreach (var row in data.GetProducts())
            {
                tracker.DescribeCurrentItemInProgress("Producto: {0}", row.ProductName);

                // Names are matched with IsSqlEqualTo. If no family matches, null is passed on as
                // the product's family.
                var tmpProductFamily = families.FirstOrDefault(x => x.Name.IsSqlEqualTo(row.FamilyName));

                // The categories kept are the existing ones whose names appear in the row, in the
                // order of the categories array rather than the row. A row name that matches no
                // category is silently dropped, and the same holds for allergens and tags below.
                var tmpProductCategories =
                    categories.Where(category => row.Categories.Any(categoryName => categoryName.IsSqlEqualTo(category.Name)))
                        .ToArray();

                var tmpProductAllergens =
                    allergens.Where(allergen => row.Allergens.Any(allergenName => allergenName.IsSqlEqualTo(allergen.Name)))
                        .ToArray();

                var tmpProductTags =
                    tags.Where(tag => row.Tags.Any(tagName => tagName.IsSqlEqualTo(tag.Name)))
                        .ToArray();

                SaleFormat format = this.SaveOrUpdateSaleFormat(
                    row,
                    tmpProductFamily,
                    tmpProductCategories,
                    tmpProductAllergens,
                    tmpProductTags,
                    vats,
                    preparationTypes,
                    preparationOrders,
                    priceLists,
                    systems,
                    warehouses,
                    sizes,
                    colors);

                // The check runs only after the format has been saved and updated. The per-row
                // flush below is not reached when it throws.
                if (format.Product.IsSoldBySizeAndColor)
                {
                    this.AssertSizeAndColorConfigurationIsValid(row);
                }

                // Flushing then evicting each format writes the row's changes immediately and
                // keeps the session from accumulating every imported format and its product.
                UnitOfWork.Current.Flush();
                UnitOfWork.CurrentSession.Evict(format);
            }

            // Each price list evicted before the loop is reattached with SaveOrUpdate and flushed
            // on its own, so the price changes made by SetPrice during the loop are persisted
            // here.
            priceLists.Each(x =>
            {
                UnitOfWork.CurrentSession.SaveOrUpdate(x);
                UnitOfWork.CurrentSession.Flush();
            });
        }

        /// <summary>
        /// A null IsSoldByWeight or SaleableAsAddin is accepted; only an explicit true is rejected.
        /// A row that is not the base format is always rejected, so a size-and-colour product can
        /// have only its base format.
        /// </summary>
        private void AssertSizeAndColorConfigurationIsValid(ProductRow row)
        {
            if (row.IsSoldByWeight.HasValue)
            {
                if (row.IsSoldByWeight.Value)
                {
                    throw new ArgumentException(
                        "No puede ser vendible al peso el producto {0} cuando se vende por talla y color".F(row.ProductName));
                }
            }

            if (row.SaleableAsAddin.HasValue)
            {
                if (row.SaleableAsAddin.Value)
                {
                    throw new ArgumentException(
                        "No puede ser vendible como añadido el producto {0} cuando se vende por talla y color".F(row.ProductName));
                }
            }
            if (row.IsBaseFormat == false)
            {
                throw new ArgumentException(
                        "No puede tener formatos adicionales {0} cuando se vende por talla y color".F(row.ProductName));
            }
        }

        /// <summary>
        /// Price lists are matched by name against those already stored. Missing ones are created
        /// as VAT-included lists and flushed one by one. Names are compared only with the stored
        /// lists, not with each other, so a name repeated in the input yields one new list per
        /// occurrence.
        /// </summary>
        private IEnumerable<PriceList> ImportPriceLists(IEnumerable<string> priceLists, GlobalProgressTracker tracker)
        {
            var existingPriceLists = this.priceListRepository.FindAll().ToList();

            // ToArray fixes the set of new entities before saving starts, so the projection is
            // evaluated once and every saved instance is the one that was created.
            foreach (PriceList entity in
                priceLists
                    .Where(x => !existingPriceLists.Any(y => y.Name.IsSqlEqualTo(x)))
                    .Select(x => new PriceList(x, TicketType.VatIncluded))
                    .ToArray())
            {
                tracker.DescribeCurrentItemInProgress("Tarifa: {0}", entity.Name);
                this.priceListRepository.Save(entity);
                UnitOfWork.CurrentSession.Flush();
            }

            // The list is queried again after saving so the result contains both pre-existing and
            // newly created price lists. The four import methods below follow the same pattern.
            return this.priceListRepository.FindAll().ToArray();
        }

        private IEnumerable<Family> ImportFamilies(IEnumerable<string> families, GlobalProgressTracker tracker)
        {
            var existingFamilies = familyRepository.FindAll().ToList();

            foreach (Family entity in
                families
                    .Where(x => !existingFamilies.Any(y => y.Name.IsSqlEqualTo(x)))
                    .Select(x => new Family(x))
                    .ToArray())
            {
                tracker.DescribeCurrentItemInProgress("Familia: {0}", entity.Name);
                familyRepository.Save(entity);
                UnitOfWork.CurrentSession.Flush();
            }

            return familyRepository.FindAll().ToArray();
        }

        private IEnumerable<Category> ImportCategories(IEnumerable<string> categories, GlobalProgressTracker tracker)
        {
            var existingCategories = categoryRepository.FindAll().ToList();

            foreach (Category category in
                categories.Where(x => !existingCategories.Any(y => y.Name.IsSqlEqualTo(x))).Select(x => new Category(x)).ToArray())
            {
                tracker.DescribeCurrentItemInProgress("Categoría: {0}", category.Name);
                categoryRepository.Save(category);
                UnitOfWork.CurrentSession.Flush();
            }

            return categoryRepository.FindAll().ToArray();
        }

        private IEnumerable<Allergen> ImportAllergens(IEnumerable<string> allergens, GlobalProgressTracker tracker)
        {
            var existingAllergens = allergenRepository.FindAll().ToList();

            foreach (Allergen entity in
                allergens.Where(x => !existingAllergens.Any(y => y.Name.IsSqlEqualTo(x))).Select(x => new Allergen(x, Guid.Empty)).ToArray())
            {
                tracker.DescribeCurrentItemInProgress("Alérgeno: {0}", entity.Name);
                this.allergenRepository.Save(entity);
                UnitOfWork.CurrentSession.Flush();
            }

            return this.allergenRepository.FindAll().ToArray();
        }

        private IEnumerable<ProductTag> ImportTags(IEnumerable<string> tags, GlobalProgressTracker tracker)
        {
            var existingTags = productTagRepository.FindAll().ToList();

            foreach (ProductTag entity in
                tags.Where(x => !existingTags.Any(y => y.Name.IsSqlEqualTo(x))).Select(x => new ProductTag(x, Guid.Empty)).ToArray())
            {
                tracker.DescribeCurrentItemInProgress("Etique Producto: {0}", entity.Name);
                this.productTagRepository.Save(entity);
                UnitOfWork.CurrentSession.Flush();
            }

            return this.productTagRepository.FindAll().ToArray();
        }

        /// <summary>
        /// The lookup runs as a query against the database. Formats and products with a
        /// DeletionDate set are ignored, so a deleted product's name can be reused by a new one.
        /// </summary>
        private SaleFormat SaveOrUpdateSaleFormat(
            ProductRow item, 
            Family family,
            Category[] categories, 
            Allergen[] allergens, 
            ProductTag[] tags,
            IEnumerable<Vat> vats, 
            ICollection<PreparationType> preparationTypes, 
            ICollection<PreparationOrder> preparationOrders, 
            IEnumerable<PriceList> priceLists,
            IEnumerable<SystemOfMeasurement> systems,
            IEnumerable<Warehouse> warehouses,
            Size[] sizes,
            Color[] colors)
        {
            // The existing format is found by format name and product name. A row whose format
            // name matches a live format of the product the row names updates that format.
            SaleFormat saleFormat = UnitOfWork.CurrentSession.Query<SaleFormat>().FirstOrDefault(x => x.Name == item.FormatName && x.Product.Name == item.ProductName && x.DeletionDate == null);

            //SaleFormat existente
            if (saleFormat != null)
            {
                UpdateSaleFormat(saleFormat, family, categories, allergens, tags, item, vats, preparationTypes, preparationOrders, priceLists, systems, sizes, colors);
                return saleFormat;
            }

            // Reached only when no live format with this name exists for the product. What happens
            // next depends on whether the product already exists and on whether the row is the
            // base format.
            Product product = UnitOfWork.CurrentSession.Query<Product>().FirstOrDefault(x => x.Name == item.ProductName && x.DeletionDate == null);

            // Fails when the product exists but the row claims to be the base format under a name
            // that matched no existing format. For example, product Agua with a base format under
            // another name, imported again as a base row named Botella, stops here.
            Check.Require(product == null || item.IsBaseFormat == false, "No existe el formato base para el producto {0} en la base de datos.".F(item.ProductName));

            if (product == null)
            {
                // An additional format needs its product to exist already, so the base row has to
                // come earlier in the input than its additional formats.
                if (!item.IsBaseFormat)
                {
                    throw new InvalidOperationException("No se puede añadir el formato {0} porque no es un formato base y el producto {1} no existe.\r\nAñada el producto {1} en el Excel sin especificar formato *antes* de especificar el formato {0}".F(item.FormatName, item.ProductName));
                }

                // A new product gets its VAT from the row's sale VAT percentage, or the default
                // described in GetVat, and starts with stock control switched on.
                product = new Product
                {
                    Name = item.ProductName,
                    Vat = GetVat(item.ProductName, item.VatPercentage, vats),
                    StockControlMode = StockControlMode.Yes
                };

                this.productRepository.Save(product);
                saleFormat = SaleFormat.Base(product);
                this.saleFormatRepository.Save(saleFormat);

                UpdateSaleFormat(saleFormat, family, categories, allergens, tags, item, vats, preparationTypes, preparationOrders, priceLists, systems, sizes, colors);

                return saleFormat;
            }

            // An existing product with a new format name gets an additional format, which is saved
            // first so UpdateSaleFormat works on a persisted entity.
            saleFormat = SaleFormat.Additional(product, item.FormatName, 0);
            this.saleFormatRepository.Save(saleFormat);
            UpdateSaleFormat(saleFormat, family, categories, allergens, tags, item, vats, preparationTypes, preparationOrders, priceLists,systems, sizes, colors);

            return saleFormat;
        }


        /// <summary>
        /// Reuses the product's data sheet or builds a new one. Image and text are overwritten only
        /// when the row supplies them, so empty row fields keep the stored values.
        /// </summary>
        private void SyncDataSheet(ProductRow item, ProductBase product)
        {
            ProductDataSheet dataSheet = this.dataSheetRepository.FindByProduct(product.Id) ??
                                         new ProductDataSheet(string.Empty, Guid.Empty, product);

            if (item.HasDataSheetImage)
            {
                this.imageImporter.SetImage(dataSheet, item.DataSheetImageFile);
            }

            if (item.HasDataSheetText)
            {
                dataSheet.Text = item.DataSheetText;
            }

            // Only a new sheet, with Id 0, needs an explicit Save. An existing sheet was loaded
            // through the repository, and its changes are written on the next flush.
            if (dataSheet.Id == 0)
            {
                UnitOfWork.CurrentSession.Save(dataSheet);
            } 
        }

        /// <summary>
        /// A null percentage selects the single VAT whose name equals the localized default text.
        /// Single throws if there is no such VAT or more than one. Otherwise the first VAT with the
        /// same percentage wins; with rates 10 and 21 stored, 21 returns the 21 entry and 4 throws
        /// ArgumentException.
        /// </summary>
        private static Vat GetVat(string productName, decimal? vatPercentage, IEnumerable<Vat> vats)
        {
            if (vatPercentage == null)
            {
                return vats.Single(x => x.Name == Localize.Text(Res.Const.DEFAULT_DATA_LOADER_VAT3));
            }

            Vat tmpVat = vats.FirstOrDefault(x => x.VatPercentage == vatPercentage);

            if (tmpVat == null)
            {
                throw new ArgumentException("El producto '{0}' lleva asociado un porcentaje de impuesto del {1}% que no existe en Ágora".F(productName, vatPercentage));
            }

            return tmpVat;
        }

        /// <summary>
        /// The unit is searched by exact name across all units of every system of measurement. A
        /// name present in two systems is rejected as ambiguous rather than guessed.
        /// </summary>
        private UnitOfMeasurement GetUnit(string productName, string unit, IEnumerable<SystemOfMeasurement> systems)
        {
            var allUnits =
                systems
                    .SelectMany(x => x.GetAllUnits())
                    .Where(x => x.Name == unit)
                    .ToArray();

            if (allUnits.Length > 1)
            {
                throw new ArgumentException(
                    "El producto '{0}' está asociado a la unidad de compra o medida '{1}', pero existe más de una unidad en Ágora con ese nombre"
                        .F(productName, unit));
            }
            if (allUnits.Length == 0)
            {
                throw new ArgumentException(
                    "El producto '{0}' está asociado a la unidad de compra o medida '{1}' que no existe en Ágora"
                        .F(productName, unit));
            }

            return allUnits.Single();
        }

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException if two sizes match the name. The
        /// ArgumentException names the format, not the product. GetColor below works the same way.
        /// </summary>
        private Size GetSize(SaleFormat format, string sizeName, Size[] sizes)
        {
            var size = sizes.SingleOrDefault(x => x.Name.IsSqlEqualTo(sizeName));
            if (size == null)
            {
                throw new ArgumentException(
                    "El producto '{0}' está asociado a una talla '{1}' que no existe en Ágora"
                        .F(format.Name, sizeName));
            }

            return size;
        }

        private Color GetColor(SaleFormat format, string colorName, Color[] colors)
        {
            var color = colors.SingleOrDefault(x => x.Name.IsSqlEqualTo(colorName));
            if (color == null)
            {
                throw new ArgumentException(
                    "El producto '{0}' está asociado a un color '{1}' que no existe en Ágora"
                        .F(format.Name, colorName));
            }

            return color;
        }

        /// <summary>
        /// A row with a purchase VAT percentage marks the product as purchased. Without one, a
        /// product currently marked Purchase becomes Inventory and any other origin is kept. For
        /// example, Purchase with no purchase VAT becomes Inventory.
        /// </summary>
        private static ProductOrigin GetProductOrigin(SaleFormat format, ProductRow item)
        {
            if (item.PurchaseVatPercentage != null)
            {
                return ProductOrigin.Purchase;
            }

            return format.Product.Origin == ProductOrigin.Purchase ? ProductOrigin.Inventory : format.Product.Origin;
        }

        /// <summary>
        /// An empty name maps to the Null preparation order. Any other name is matched with
        /// IsSqlEqualTo, or created with 0 and flushed at once.
        /// </summary>
        private PreparationOrder GetOrCreatePreparationOrder(string name, ICollection<PreparationOrder> preparationOrders)
        {
            if (name == string.Empty)
            {
                return PreparationOrder.Null;
            }

            PreparationOrder order = preparationOrders.FirstOrDefault(x => x.Name.IsSqlEqualTo(name));
            if (order != null)
            {
                return order;
            }

            order = new PreparationOrder(name, 0);
            UnitOfWork.CurrentSession.Save(order);
            // Adding to the shared collection lets later rows reuse this order instead of creating
            // a duplicate. GetOrCreatePreparationType below does the same for preparation types.
            preparationOrders.Add(order);
            UnitOfWork.CurrentSession.Flush();

            return order;
        }

        private PreparationType GetOrCreatePreparationType(string name, ICollection<PreparationType> preparationTypes)
        {
            if (name == string.Empty)
            {
                return PreparationType.Null;
            }

            PreparationType type = preparationTypes.FirstOrDefault(x => x.Name.IsSqlEqualTo(name));
            if (type != null)
            {
                return type;
            }

            type = new PreparationType(name);
            UnitOfWork.CurrentSession.Save(type);
            preparationTypes.Add(type);
            UnitOfWork.CurrentSession.Flush();

            return type;
        }

        /// <summary>
        /// Applies each of the row's price items to its price list by name. First throws
        /// InvalidOperationException if the row names a price list that does not exist. Afterwards
        /// the method sets whether the format is saleable as a main item and as an add-in.
        /// </summary>
        private static void SetPrice(IEnumerable<PriceList> priceLists, SaleFormat saleFormat, ProductRow price)
        {
            foreach (PriceItem priceItem in price.Prices)
            {
                PriceList priceList =
                    priceLists.First(x => x.Name.IsSqlEqualTo(priceItem.PriceListName));

                // The menu-item price keeps the list's current value unless the row defines one,
                // and is 0 when the list has none. For example, a stored 3.50 stays 3.50 when the
                // row leaves it undefined, and becomes 4.00 when the row gives 4.00.
                decimal? menuFormatPrice = priceList.HasPrice(saleFormat.Id, SaleFormatRole.MenuItem)
                    ? priceList.GetPrice(saleFormat.Id, SaleFormatRole.MenuItem)
                    : (decimal?)Decimal.Zero;
                if (priceItem.IsMenuItemPriceDefined)
                {
                    menuFormatPrice = priceItem.MenuItemPrice;
                }

                // The format's average cost price and the VAT id the list already holds for it are
                // passed along, so only the three sale prices come from the row.
                priceList.SetPrice(
                    saleFormat.Id,
                    saleFormat.AvgCostPrice,
                    new Prices(priceItem.MainPrice, priceItem.AddinPrice, menuFormatPrice),
                    priceList.GetVatId(saleFormat.Id),
                    ReferenceCostPriceUpdateMode.OnPriceChanged);
            }

            // Because ?? binds more loosely than ||, an explicit SaleableAsMain wins, and only a
            // null falls back to whether any price item has a main or menu-item price. For
            // example, null with only a menu price of 2 gives true.
            bool saleableAsMain = price.SaleableAsMain ?? price.Prices.Any(x => x.MainPrice.HasValue) || price.Prices.Any(x => x.MenuItemPrice.HasValue);
            // SaleableAsAddin falls back to whether any price item has an add-in price.
            bool saleableAsAddin = price.SaleableAsAddin ?? price.Prices.Any(x => x.AddinPrice.HasValue);

            saleFormat.Saleable(saleableAsMain, saleableAsAddin);
            UnitOfWork.CurrentSession.Flush();
        }
    }
}
