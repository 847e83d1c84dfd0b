/*
 * Holds the catalogue data shared by products and menus and works out cost prices from it. Cost
 * prices are kept per warehouse id and change only through the explicit IWithCostPrices members,
 * which UpdateCostPrice exposes by handing the product to a cost price calculator. GetCostPrice,
 * AvgCostPrice and GetWeightedAvgCostPrice read those stored costs, but for auto-recipe products
 * they recurse into the recipe's ingredients, and menus always cost zero.
 * SetStorageAndBarcodeSettings replaces sizes, colours, storage options and barcodes in an order
 * the storage check depends on. Category changes raise domain events, and the optional references
 * use null objects instead of null.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Catalogue
{
    /// <summary>
    /// Clase abstracta base de la que heredan los productos y los menús
    /// </summary>
    public abstract class ProductBase : LogicalDeletionEntity<ProductBase>, IDigitalMenuItem, IWithCostPrices, CALVILIO.Common.IWithIdentity
    {
        private Family family;
        private string name;
        private PreparationOptions preparationOptions;
        private Vat vat;
        private Vat purchaseVat;
        /// <summary>
        /// Created once in the constructor and never replaced, so ingredients are changed through
        /// the Recipe instance itself.
        /// </summary>
        private readonly Recipe recipe;
        private readonly ISet<Allergen> allergens;
        private readonly ISet<ProductTag> tags;
        private CostPriceMode costPriceMode;
        private readonly ISet<Size> sizes;
        private readonly ISet<Color> colors;
        /// <summary>
        /// Stored cost per warehouse id. Only SetCostPrice and ClearAll write it, and a missing key
        /// reads as zero cost.
        /// </summary>
        private readonly IDictionary<int, decimal> costPriceByWarehouseId;
        /// <summary>
        /// Never null: the constructor creates it, and the ShelfInfo setter swaps a null for a new
        /// ShelfPriceInfo.
        /// </summary>
        protected ShelfPriceInfo shelfInfo;

        protected ProductBase() : this(string.Empty)
        {
        }

        /// <summary>
        /// Sets the defaults of a new product: no stock control, inventory origin, printing only if
        /// it has a price, global cost price mode, an empty recipe and empty collections.
        /// </summary>
        protected ProductBase(string name)
        {
            Check.Require(name != null, "El nombre no puede ser nulo");

            this.name = name;
            StockControlMode = StockControlMode.No;
            Barcodes = new List<ProductBarcode>();
            Categories = new HashSet<Category>();
            recipe = new Recipe();
            PurchaseUnit = null;
            ProductionUnit = null;
            Origin = ProductOrigin.Inventory;
            IsSoldByWeight = false;
            PrintMode = ProductPrintMode.IfHasPrice;
            UseAsDirectSale = false;
            preparationOptions = null;
            StorageOptions = new HashSet<StorageOptions>();
            AskForPreparationNotes = false;
            OnQuantityChanged = OnProductQuantityChanged.AlwaysNotifyKitchenPrinters;
            tags = new HashSet<ProductTag>();
            allergens = new HashSet<Allergen>();
            costPriceByWarehouseId = new Dictionary<int, decimal>();
            HasRestrictedAvailability = false;
            ResetAvailabilityQuantity = false;
            costPriceMode = CostPriceMode.Global;
            PriceLookUpCode = "";
            sizes = new HashSet<Size>();
            colors = new HashSet<Color>();
            IsSoldBySizeAndColor = false;
            shelfInfo = new ShelfPriceInfo();
        }

        public virtual bool IsSoldBySizeAndColor { get; protected set; }

        /// <summary>
        /// Returns a new array sorted by Priority on each call, so changing the array does not
        /// change the product's sizes.
        /// </summary>
        public virtual Size[] Sizes
        {
            get { return sizes.OrderBy(x => x.Priority).ToArray();}
        }

        public virtual Color[] Colors
        {
            get { return colors.OrderBy(x => x.Priority).ToArray(); }
        }

        /// <summary>
        /// IsSoldBySizeAndColor must be set before SetStorageOptions runs, because that method
        /// checks every storage option against the flag. Sizes and colours are replaced as a whole
        /// rather than merged.
        /// </summary>
        public virtual void SetStorageAndBarcodeSettings(StorageAndBarcodeSettings settings)
        {
            IsSoldBySizeAndColor = settings.IsSoldBySizeAndColor;
            sizes.Clear();
            colors.Clear();
            sizes.AddAll(settings.Sizes);
            colors.AddAll(settings.Colors);
            SetStorageOptions(settings.StorageOptions);
            SetBarcodes(settings.Barcodes);
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        public virtual ProductPrintMode PrintMode { get; set; }

        /// <summary>
        /// Assigning Vat.Null stores null, and the getter turns null back into Vat.Null, so callers
        /// never get a null VAT.
        /// </summary>
        public virtual Vat Vat
        {
            get
            {
                return vat ?? Vat.Null;
            }
            set
            {
                vat = value == Vat.Null ? null : value;
            }
        }

        public virtual ProductOrigin Origin { get; set; }


        /// <summary>
        /// Follows the same null-object rule as Vat: Vat.Null is stored as null and read back as
        /// Vat.Null.
        /// </summary>
        public virtual Vat PurchaseVat
        {
            get
            {
                return purchaseVat ?? Vat.Null;
            }
            set
            {
                purchaseVat = value == Vat.Null ? null : value;
            }
        }

        public virtual bool HasRestrictedAvailability { get; set; }

        public virtual bool ResetAvailabilityQuantity { get; set; }

        protected virtual ISet<StorageOptions> StorageOptions { get; set; }

        /// <summary>
        /// Either every option has both a size and a colour (non-zero ids), or none has either,
        /// matching IsSoldBySizeAndColor. An empty array passes both checks and just clears the
        /// options.
        /// </summary>
        private void SetStorageOptions(params StorageOptions[] ranges)
        {
            if (IsSoldBySizeAndColor)
            {
                Check.Require(ranges.All(x => x.Color.Id != 0 && x.Size.Id != 0), "Si se vende por talla y color todos los storageOptions llevan talla y color");
            }
            else
            {
                Check.Require(ranges.All(x => x.Color.Id == 0 && x.Size.Id == 0), "Si no se vende por talla y color todos los storageOptions no llevan talla y color");
            }

            // The old options are dropped only after the check passes, so a failed precondition
            // leaves the previous options in place.
            StorageOptions.Clear();
            StorageOptions.AddAll(ranges);
        }

        /// <summary>
        /// Matches on warehouse, size and colour together, so SingleOrDefault throws if two stored
        /// options share all three. With no match it returns a new zero-valued option for the
        /// warehouse, which is not added to the product.
        /// </summary>
        public virtual StorageOptions GetStorageOptions(Warehouse.Warehouse warehouse, Size size, Color color)
        {
            return StorageOptions.SingleOrDefault(x => Equals(x.Warehouse, warehouse) && Equals(x.Size, size) && Equals(x.Color, color))
                   ?? new StorageOptions(warehouse, "", decimal.Zero, decimal.Zero);
        }

        public virtual IEnumerable<StorageOptions> GetDefinedStorageOptions()
        {
            return StorageOptions.AsEnumerable();
        }

        /// <summary>
        /// Plain mean of the per-warehouse costs, not weighted by stock. Costs 2 and 3 give 2.5,
        /// which then goes through the aliased Math.Round with 5 digits. With no stored cost the
        /// result is zero.
        /// </summary>
        public virtual decimal AvgCostPrice
        {
            get
            {
                return costPriceByWarehouseId.Values.Count > 0 ?
                    Math.Round(costPriceByWarehouseId.Values.Average(), 5) :
                    decimal.Zero;
            }
        }

        /// <summary>
        /// Cases are checked in order. Menus return zero. Auto-recipe products add up each
        /// ingredient's total quantity times that ingredient's own weighted cost. Products without
        /// stock control use AvgCostPrice, and alternative stock control defers to the linked stock
        /// product. All other products weigh each warehouse's cost by its stock.
        /// </summary>
        public virtual decimal GetWeightedAvgCostPrice(IMovementDAO movementDAO)
        {
            if (IsMenu) return decimal.Zero;
            if (Origin == ProductOrigin.RecipeAuto)
                return Math.Round(Recipe.Sum(x => x.TotalQuantityInSaleUnits * x.Product.GetWeightedAvgCostPrice(movementDAO)), 5);

            if (StockControlMode == StockControlMode.No)
                return AvgCostPrice;

            if (StockControlMode == StockControlMode.Alternative)
                return this.As<Product>().StockProduct.GetWeightedAvgCostPrice(movementDAO);

            // Example: warehouse 1 has stock 10 at cost 2 and warehouse 2 has stock 30 at cost 4,
            // giving (20 + 120) / 40 = 3.5. A third warehouse with stock 10 and no stored cost
            // adds nothing to the total cost but still adds to the stock, giving 140 / 50 = 2.8.
            IEnumerable<StockByWarehouse> groupedWarehouse = movementDAO.GetStocksByWarehouses(Id);
            decimal costPrice = groupedWarehouse.Sum(x => x.Stock * (costPriceByWarehouseId.ContainsKey(x.WarehouseId) ? costPriceByWarehouseId[x.WarehouseId] : decimal.Zero));
            decimal stock = groupedWarehouse.Sum(x => x.Stock);
            // Zero stock or zero total cost returns zero, which also prevents dividing by zero.
            return stock > decimal.Zero && costPrice > decimal.Zero ? Math.Round(costPrice / stock, 5) : decimal.Zero;
        }

        /// <summary>
        /// Turns a null removedIngredients into an empty array and passes false, so auto-recipe
        /// products are always recalculated from their ingredients rather than read from the stored
        /// value.
        /// </summary>
        public virtual decimal GetCostPrice(int warehouseId, RemovedIngredient[] removedIngredients = null)
        {
            return ((IWithCostPrices)this).GetCostPrice(warehouseId, removedIngredients ?? System.Array.Empty<RemovedIngredient>(), false);
        }

        /// <summary>
        /// Passing true for useCachedPriceForProductsWithRecipe makes auto-recipe products use
        /// their stored per-warehouse value like any other product.
        /// </summary>
        decimal IWithCostPrices.GetCostPrice(int warehouseId, RemovedIngredient[] removedIngredients, bool useCachedPriceForProductsWithRecipe)
        {
            if (IsMenu) return decimal.Zero;
            if (Origin == ProductOrigin.RecipeAuto && !useCachedPriceForProductsWithRecipe)
            {
                // Removed ingredients are matched to recipe lines by product id only. Each
                // remaining ingredient is priced through the public overload, so nested recipes
                // are costed in full. Example: A with total 2 at cost 1.5 plus B with total 1 at
                // cost 3, with a factor of 1, gives 6. Removing B gives 3.
                int[] removedIngredientIds = removedIngredients.Select(x => x.ProductId).ToArray();
                return Recipe.Where(x => !removedIngredientIds.Contains(x.Product.Id)).Sum(x => x.TotalQuantityInSaleUnits * x.Product.GetCostPrice(warehouseId)) / Recipe.Unit.UnitToBaseFactor;
            }

            // A warehouse with no stored cost reads as zero rather than failing.
            if (!costPriceByWarehouseId.ContainsKey(warehouseId))
            {
                return decimal.Zero;
            }

            return costPriceByWarehouseId[warehouseId];
        }

        /// <summary>
        /// Adds a new warehouse entry or overwrites the existing one.
        /// </summary>
        void IWithCostPrices.SetCostPrice(int warehouseId, decimal costPrice)
        {
            costPriceByWarehouseId[warehouseId] = costPrice;
        }

        public virtual bool AskForPreparationNotes { get; set; }

        public virtual OnProductQuantityChanged OnQuantityChanged { get; set; }

        public virtual bool IsSoldByWeight { get; set; }

        public virtual StockControlMode StockControlMode { get; set; }

        public virtual bool UseAsDirectSale { get; set; }



        /// <summary>
        /// Derived from Origin and IsEnabledForInternalOrders. The setter ignores any assigned
        /// value.
        /// </summary>
        public virtual bool CanBePurchased
        {
            get { return Origin == ProductOrigin.Purchase || (Origin == ProductOrigin.RecipeManual && IsEnabledForInternalOrders); }
            set { }
        }

        /// <summary>
        /// Habilita la venta del producto en la gestión de pedidos internos.
        /// </summary>
        public virtual bool IsEnabledForInternalOrders { get; set; }

        public virtual string PriceLookUpCode { get; set; }
        
        protected internal virtual IList<ProductBarcode> Barcodes { get; set; }


        /// <summary>
        /// Uses the first regular barcode, which is the first one given to SetBarcodes because that
        /// method puts regular codes first. Returns an empty string if there is none.
        /// </summary>
        public virtual string MainBarcode
        {
            get
            {
                ProductBarcode regularBarcode = GetAllBarcodes().FirstOrDefault(x => x.IsRegular);

                return regularBarcode == null ? "" : regularBarcode.Value;
            }
        }

        public virtual string BarcodeSummary
        {
            get { return string.Join(", ", GetAllBarcodes().Select(x => x.Value).ToArray()); }
        }

        /// <summary>
        /// Rebuilds the list with regular codes first, in the order given, then size and colour
        /// codes sorted by size priority and then colour priority.
        /// </summary>
        protected void SetBarcodes(params ProductBarcode[] codes)
        {
            Barcodes.Clear();
            var regular = codes.Where(x => x.IsRegular).ToArray();
            var sizingAndColor = codes.Where(x => !x.IsRegular).OrderBy(x => x.Size.Priority).ThenBy(x => x.Color.Priority).ToArray();
            regular.Concat(sizingAndColor).Each(Barcodes.Add);
        }


        public virtual Recipe Recipe
        {
            get { return recipe; }
        }


        public virtual UnitOfMeasurement PurchaseUnit { get; set; }

        public virtual UnitOfMeasurement ProductionUnit { get; set; }

        public virtual Allergen[] Allergens
        {
            get { return allergens.ToArray(); }
        }

        public virtual ProductTag[] Tags
        {
            get { return tags.ToArray(); }
        }

        /// <summary>
        /// Uses the same null-object rule as Vat: Family.Null is stored as null and read back as
        /// Family.Null.
        /// </summary>
        public virtual Family Family
        {
            get
            {
                return family ?? Family.Null;
            }
            set
            {
                family = value == Family.Null ? null : value;
            }
        }

        public virtual PreparationOptions PreparationOptions
        {
            get { return preparationOptions ?? PreparationOptions.Null; }
            set { preparationOptions = value == PreparationOptions.Null ? null : value; }
        }

        public virtual ShelfPriceInfo ShelfInfo
        {
            get { return shelfInfo; }
            set { shelfInfo = value ?? new ShelfPriceInfo(); }
        }

        /// <summary>
        /// Because PreparationOptions falls back to PreparationOptions.Null, these lookups are made
        /// on a non-null object even when no options were set.
        /// </summary>
        public virtual PreparationType PreparationType
        {
            get { return PreparationOptions.Type; }
        }

        public virtual PreparationOrder PreparationOrder
        {
            get { return PreparationOptions.Order; }
        }

        public abstract bool IsMenu { get; }

        protected internal virtual ISet<Category> Categories { get; set; }

        /// <summary>
        /// Null entries in the stored list are skipped by this method and by every barcode query
        /// built on it.
        /// </summary>
        public virtual IEnumerable<ProductBarcode> GetAllBarcodes()
        {
            return Barcodes.Where(x => x != null).AsEnumerable();

        }

        public virtual IEnumerable<ProductBarcode> GetRegularBarcodes()
        {
            return GetAllBarcodes().Where(x => x.IsRegular).AsEnumerable();
        }

        /// <summary>
        /// Except compares barcodes by equality and returns distinct results, so duplicates of a
        /// size and colour code appear once.
        /// </summary>
        public virtual IEnumerable<ProductBarcode> GetSizingAndColorBarcodes()
        {
            return GetAllBarcodes().Except(GetRegularBarcodes()).AsEnumerable();
        }

        /// <summary>
        /// Trim is called on the argument, so a null barcode throws a NullReferenceException. The
        /// comparison ignores surrounding spaces and case.
        /// </summary>
        public virtual bool HasBarcode(string barcode)
        {
            return GetAllBarcodes().Any(x => string.Compare(barcode.Trim().ToLower(), x.Value.Trim().ToLower(), System.StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        public virtual IEnumerable<Category> GetCategories()
        {
            return Categories;
        }

        /// <summary>
        /// Categories that have a DeletionDate are left out of the summary but stay assigned to the
        /// product.
        /// </summary>
        public virtual string CategorySummary
        {
            get
            {
                var categories = Categories.Where(x => !x.DeletionDate.HasValue);
                return string.Join(", ", categories.Select(x => x.Name).ToArray());
            }
        }

        /// <summary>
        /// Makes the product's categories match the given sequence while raising an event only for
        /// each real change. Categories in both sets raise nothing, and duplicates in the input are
        /// added once.
        /// </summary>
        public virtual void SetCategories(IEnumerable<Category> categories)
        {
            var required = new List<Category>();
            // The categories to drop are collected into a separate list first, so Categories is
            // not changed while it is being enumerated.
            foreach (var itemCategory in Categories)
            {
                if (!categories.Contains(itemCategory))
                {
                    required.Add(itemCategory);
                }
            }

            foreach (var r in required)
            {
                RemoveCategory(r);
            }

            foreach (var category in categories)
            {
                if (!Categories.Contains(category))
                {
                    AddCategory(category);
                }
            }
        }

        /// <summary>
        /// Adding a category the product already has does nothing and raises no
        /// ProductCategoryAddedEvent.
        /// </summary>
        public virtual void AddCategory(Category category)
        {
            Check.Require(category != null, "category debe ser != null");
            if (!Categories.Contains(category))
            {
                Categories.Add(category);
                DomainEvents.Raise(new ProductCategoryAddedEvent(category, this));
            }
        }

        /// <summary>
        /// Removing a category the product does not have does nothing and raises no
        /// ProductCategoryRemovedEvent.
        /// </summary>
        public virtual void RemoveCategory(Category category)
        {
            Check.Require(category != null, "category debe ser != null");
            if (Categories.Contains(category))
            {
                Categories.Remove(category);
                DomainEvents.Raise(new ProductCategoryRemovedEvent(category, this));
            }
        }

        public virtual bool HasCategory(Category source)
        {
            return Categories.Contains(source);
        }

        /// <summary>
        /// After this, GetCostPrice returns zero for every warehouse except on the auto-recipe path
        /// that recalculates from ingredients.
        /// </summary>
        void IWithCostPrices.ClearAll()
        {
            costPriceByWarehouseId.Clear();
        }

        /// <summary>
        /// Write-only through the interface, so only code holding the product as IWithCostPrices
        /// can change the mode. The public property below is read-only.
        /// </summary>
        CostPriceMode IWithCostPrices.CostPriceMode { set { costPriceMode = value; } }

        public virtual CostPriceMode CostPriceMode { get { return costPriceMode; } }

        public virtual void UpdateCostPrice(Warehouse.ICostPriceCalculator costPriceCalculator)
        {
            costPriceCalculator.ApplyTo(this);
        }

        /// <summary>
        /// Duplicates in newAllergens fail the precondition even when the list is then ignored.
        /// Recipe origins take their allergens from the updater instead. Changes are stored and
        /// spread only when the resulting set differs from the current one.
        /// </summary>
        public virtual void UpdateAllergens(IEnumerable<Allergen> newAllergens, IAllergensUpdater updater)
        {
            Check.Require(!newAllergens.GroupBy(x => x).Any(g => g.Count() > 1), "No puede haber alérgenos repetidos");
            IEnumerable<Allergen> updatedAllergens = Origin.IsRecipe() ? updater.GetAllergens(this) : newAllergens;
            if (!allergens.SetEquals(updatedAllergens))
            {
                allergens.Clear();
                allergens.AddAll(updatedAllergens);
                updater.SpreadChangesAfterAllergensHasBeenUpdated(Id);
            }
        }

        /// <summary>
        /// Replaces all tags. Duplicates in the input collapse into one because the storage is a
        /// set.
        /// </summary>
        public virtual void SetTags(IEnumerable<ProductTag> tags)
        {
            this.tags.Clear();
            this.tags.AddAll(tags);
        }

        // Facilita el uso de polimorfismo
        public virtual T As<T>() where T : ProductBase
        {
            // Returns null rather than throwing when the product is not of type T.
            return this as T;
        }


        // Facilita el uso de polimorfismo
        public virtual bool Is<T>() where T : ProductBase
        {
            return this is T;
        }
    }
}
