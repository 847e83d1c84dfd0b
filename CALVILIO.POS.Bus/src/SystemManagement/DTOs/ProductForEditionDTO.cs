/*
 * Carries every value a product editing screen reads and writes, as one mutable object with no
 * logic of its own. Most chosen values sit beside an Existing… array of the options they can take,
 * as with Vat and ExistingVats or Origin and ExistingOrigins. The constructor gives nearly every
 * reference-typed member an empty object, empty array or empty string, so a new instance has no
 * nulls there. Nullable members such as LastInputDate and LastInputPrice start as null to mean no
 * recorded value, and numeric amounts start at zero.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Id starts at 0, and Equals is not overridden, so two instances only compare equal when they
    /// are the same object.
    /// </summary>
    public class ProductForEditionDTO : IWithIdentity
    {
        #region Constructor
        /// <summary>
        /// Empty arrays are made in three ways: new T[]{}, new T[0] and Array.Empty&lt;T&gt;(). All
        /// three give zero-length arrays, so Length and foreach work straight away. Array.Empty
        /// hands back a shared instance, which does no harm because a zero-length array has no
        /// elements to change.
        /// </summary>
        public ProductForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            Vat = new VatDTO();
            PurchaseVat = new VatDTO();
            ExistingVats = new VatDTO[]{};
            Family = new FamilyInListDTO();
            ExistingFamilies = new FamilyInListDTO[]{};
            Categories = new CategoryInProductDTO[]{};
            ExistingCategories = new CategoryInProductDTO[]{};
            PreparationType = new PreparationTypeDTO();
            ExistingPreparationTypes = new PreparationTypeDTO[]{};
            PreparationOrder = new PreparationOrderDTO();
            ExistingPreparationOrders = new PreparationOrderDTO[]{};
            // A new product starts with StockControlMode.No and a GlobalStock of 0.
            StockControlMode = StockControlMode.No;
            PurchaseUnit = new UnitOfMeasurementDTO();
            // Null rather than zero marks that no purchase input is recorded, so a real last price
            // of 0 can still be told apart from having no price.
            LastInputDate = null;
            LastInputPrice = null;
            GlobalStock = 0;
            Origin = ProductOrigin.Inventory;
            ExistingOrigins = new ProductOrigin[]{};
            Recipe = new RecipeForEditionDTO();
            IsSoldByWeight = false;
            DisablePrintIfPriceIsZero = false;
            // The two shelf quantities are nullable and start unset, while the shelf unit text
            // starts as an empty string.
            ShelfInfoActualQuantity = null;
            ShelfInfoReferenceQuantity = null;
            ShelfInfoReferenceUnits = string.Empty;
            UseAsDirectSale = false;
            PriceLookUpCode = "";
            Suppliers = new RegularSupplierDTO[]{};
            ExistingSuppliers = new SupplierInProductDTO[]{};
            SaleFormats = new SaleFormatForEditionDTO[]{};
            AskForPreparationNotes = false;
            MainBarCode = "";
            RegularStorageOptions = new StorageOptionsDTO[0];
            UpcomingDeliveries = new UpcomingDeliveryDTO[0];
            ExistingUsePreparationTypes = new UsePreparationType[0];
            // Both availability flags start false.
            HasRestrictedAvailability = false;
            ResetAvailabilityQuantity = false;
            ExistingSystemsOfMeasurement = new SystemOfMeasurementForProductDTO[0];
            DataSheet = new ProductDataSheetForEditionDTO();
            ProductionUnit = new UnitOfMeasurementDTO();
            SystemOfMeasurement = new SystemOfMeasurementForProductDTO();
            Allergens = new AllergenInListDTO[] { };
            ExistingAllergens = new AllergenInListDTO[] { };
            ExtraInfo = new DigitalMenuItemExtraInfoForEditionDTO();
            AllowCustomNoteInDigitalMenu = false;
            Tags = new ProductTagInListDTO[] { };
            ExistingTags = new ProductTagInListDTO[] { };
            HasLotControl = false;
            HasLotControlOnSale = false;
            // Lot handling starts fully off: no lot control, no automatic lot,
            // AutomaticLotNeverExpire false and an expiration of 0 days.
            AutomaticLotNeverExpire = false;
            GenerateAutomaticLot = false;
            AutomaticLotExpirationInDays = 0;
            LabelLine1 = "";
            LabelLine2 = "";
            LabelLine3 = "";
            LabelLine4 = "";
            LabelLine5 = "";
            AskBeforeNotifyQuantityChanged = false;
            CostPrices = new CostPriceByWarehouseDTO[]{};
            // Cost starts in ByWarehouse mode with no CostPrices entries and a GlobalCostPrice of
            // 0, so a new product carries no cost.
            CostPriceMode = CostPriceMode.ByWarehouse;
            ExistingCostPriceModes = new CostPriceMode[]{};
            GlobalCostPrice = 0;
            // StockProduct starts as an empty ProductInListDTO. Through that type's default
            // constructor it has Id 0, empty strings, and empty Prices, Barcodes and LabelLines
            // arrays.
            StockProduct = new ProductInListDTO();
            AdjustIngredientsOnSale = false;
            IsSoldBySizeAndColor = false;
            Sizes = Array.Empty<SizeDTO>();
            Colors = Array.Empty<ColorDTO>();
            ExistingSizes = Array.Empty<SizeDTO>();
            ExistingColors = Array.Empty<ColorDTO>();
            RegularBarcodes = new string[]{};
            SizingAndColorBarcodes = new ProductBarcodeDTO[] {};
            IsEnabledForInternalOrders = false;
        }
        #endregion

        #region Properties
        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        /// <summary>
        /// The same pairing of a selected value with an Existing array repeats for families,
        /// categories, preparation types and orders, origins, systems of measurement, allergens,
        /// tags, cost price modes, sizes and colors.
        /// </summary>
        public VatDTO Vat { get; set; }
        public VatDTO[] ExistingVats { get; set; }
        public FamilyInListDTO Family { get; set; }
        public FamilyInListDTO[] ExistingFamilies { get; set; }
        public CategoryInProductDTO[] Categories { get; set; }
        public CategoryInProductDTO[] ExistingCategories { get; set; }
        public PreparationTypeDTO PreparationType { get; set; }
        public PreparationTypeDTO[] ExistingPreparationTypes { get; set; }
        /// <summary>
        /// PurchaseVat gets its own VatDTO instance in the constructor, separate from Vat, so
        /// changing one object does not change the other.
        /// </summary>
        public VatDTO PurchaseVat { get; set; }
        public StockControlMode StockControlMode { get; set; }
        public UnitOfMeasurementDTO PurchaseUnit { get; set; }
        public SystemOfMeasurementForProductDTO SystemOfMeasurement { get; set; }
        public DateTime? LastInputDate { get; set; }
        /// <summary>
        /// GlobalStock is a decimal, not an int, so fractional amounts such as 2.5 fit.
        /// </summary>
        public decimal GlobalStock { get; set; }
        public ProductOrigin Origin { get; set; }
        public ProductOrigin[] ExistingOrigins { get; set; }
        public RecipeForEditionDTO Recipe { get; set; }
        public decimal? LastInputPrice { get; set; }
        public bool IsSoldByWeight { get; set; }
        public bool DisablePrintIfPriceIsZero { get; set; }

        //Estantería
        public string ShelfInfoReferenceUnits { get; set; }
        public decimal? ShelfInfoReferenceQuantity { get; set; }
        public decimal? ShelfInfoActualQuantity { get; set; }

        public string PriceLookUpCode { get; set; }

        //Venta directa
        public bool UseAsDirectSale { get; set; }

        //Proveedores
        public RegularSupplierDTO[] Suppliers { get; set; }
        /// <summary>
        /// ExistingSuppliers uses SupplierInProductDTO, a different type from the
        /// RegularSupplierDTO entries in Suppliers. Each RegularSupplierDTO holds a SupplierId, a
        /// fiscal name, references and conditions.
        /// </summary>
        public SupplierInProductDTO[] ExistingSuppliers { get; set; }

        //Formatos de venta
        public SaleFormatForEditionDTO[] SaleFormats { get; set; }
        public bool AskForPreparationNotes { get; set; }

        public PreparationOrderDTO PreparationOrder { get; set; }
        public PreparationOrderDTO[] ExistingPreparationOrders { get; set; }

        //Código de barras principal proveniente de los formatos de venta.
        public string MainBarCode { get; set; }

        /// <summary>
        /// Storage options are kept in two separate arrays, a regular one and a size-and-color one.
        /// Barcodes are split the same way, into RegularBarcodes and SizingAndColorBarcodes.
        /// </summary>
        public StorageOptionsDTO[] RegularStorageOptions { get; set; }
        public StorageOptionsDTO[] SizeAndColorStorageOptions { get; set; }
        public UpcomingDeliveryDTO[] UpcomingDeliveries { get; set; }

        public UsePreparationType[] ExistingUsePreparationTypes { get; set; }

        public bool HasRestrictedAvailability { get; set; }
        public bool ResetAvailabilityQuantity { get; set; }

        public SystemOfMeasurementForProductDTO[] ExistingSystemsOfMeasurement { get; set; }

        public ProductDataSheetForEditionDTO DataSheet { get; set; }

        public UnitOfMeasurementDTO ProductionUnit { get; set; }

        public AllergenInListDTO[] Allergens { get; set; }
        public AllergenInListDTO[] ExistingAllergens { get; set; }

        public DigitalMenuItemExtraInfoForEditionDTO ExtraInfo { get; set; }

        public bool AllowCustomNoteInDigitalMenu { get; set; }
        
        public ProductTagInListDTO[] Tags { get; set; }
        public ProductTagInListDTO[] ExistingTags { get; set; }

        /// <summary>
        /// These five members configure lots. They are initialised together in the constructor, all
        /// switched off.
        /// </summary>
        public bool HasLotControl { get; set; }
        public bool HasLotControlOnSale { get; set; }
        public bool AutomaticLotNeverExpire { get; set; }
        public bool GenerateAutomaticLot { get; set; }
        public int AutomaticLotExpirationInDays { get; set; }

        /// <summary>
        /// The label text is held as five separate strings here, whereas ProductInListDTO holds it
        /// as one LabelLines array.
        /// </summary>
        public string LabelLine1 { get; set; }
        public string LabelLine2 { get; set; }
        public string LabelLine3 { get; set; }
        public string LabelLine4 { get; set; }
        public string LabelLine5 { get; set; }

        public bool AskBeforeNotifyQuantityChanged {get; set;}

        /// <summary>
        /// CostPrices is an array of CostPriceByWarehouseDTO, whereas GlobalCostPrice is a single
        /// decimal. CostPriceMode is picked from ExistingCostPriceModes.
        /// </summary>
        public CostPriceByWarehouseDTO[] CostPrices { get; set; }
        public CostPriceMode CostPriceMode { get; set; }
        public CostPriceMode[] ExistingCostPriceModes { get; set; }
        public decimal GlobalCostPrice { get; set; }

        public ProductInListDTO StockProduct { get; set; }
        
        public bool AdjustIngredientsOnSale { get; set; }
        
        /// <summary>
        /// IsSoldBySizeAndColor starts false, and every size, color and sizing barcode array starts
        /// empty.
        /// </summary>
        public bool IsSoldBySizeAndColor { get; set; }
        
        public SizeDTO[] Sizes { get; set; }
        public ColorDTO[] Colors { get; set; }
        public SizeDTO[] ExistingSizes { get; set; }
        public ColorDTO[] ExistingColors { get; set; }
        
        /// <summary>
        /// Regular barcodes are bare strings, whereas size-and-color barcodes are ProductBarcodeDTO
        /// entries.
        /// </summary>
        public string[] RegularBarcodes { get; set; }     
        public ProductBarcodeDTO[] SizingAndColorBarcodes { get; set; }

        public bool IsEnabledForInternalOrders { get; set; }
        #endregion
    }
}
