/*
 * Turns products or menus (picked by a subclass discriminator) into ProductModel records for a
 * master-data export. GetItemsToExport loads every matching sale format in batches, then reads
 * active price lists, active warehouses, family display orders and the server settings once each,
 * and shares them across the whole run. Each base sale format becomes one model through
 * ToProductModel, which fills the common fields, attaches the product's additional formats when
 * the sale-formats module is on, and finally passes the model to the subclass hook. The returned
 * sequence is lazy, so models are only built as the caller enumerates it.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;
using static CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Subclasses provide only the entity discriminator and the type-specific fields. Everything
    /// else about turning a sale format into a model lives here.
    /// </summary>
    public abstract class ProductBaseExporter<TDocument> : MasterDataExporter<TDocument, ProductModel>
    {
        /// <summary>
        /// The value "M" makes the query read the Menu entity. Any other value reads Product.
        /// </summary>
        protected abstract string ProductTypeDiscriminator { get; }
        private readonly IObjectPersister<ServerSettings> settingsStore;
        /// <summary>
        /// Used only by BuildOrderCache, which makes one call per family rather than one per
        /// product.
        /// </summary>
        private readonly Services.IDisplayOrderDAO displayDAO;

        protected ProductBaseExporter(IModelWriter<TDocument> writer, IObjectPersister<ServerSettings> settingsStore, Services.IDisplayOrderDAO displayDAO)
            : base(writer)
        {
            this.settingsStore = settingsStore;
            this.displayDAO = displayDAO;
        }

        /// <summary>
        /// Called last in ToProductModel, after every common field is set. An implementation can
        /// therefore read or overwrite those fields.
        /// </summary>
        protected abstract void ConfigureProductAndMenuProperties(ProductModel model, SaleFormat saleFormat, Warehouse[] warehouses);

        protected override IEnumerable<ProductModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // Only product IDs are selected here. The full sale formats are loaded by a second
            // query further down.
            var hql = string.Format("select p.Id from {0} p", ProductTypeDiscriminator == "M" ? "Menu" : "Product");

            // Por algún motivo, esta consulta sólo devuelve una instancia por cada SaleFormat base. Los 
            // formatos adicionales no lo devuelve. Es un bug de EF seguramente. Para poder obtener acceso 
            // a los formatos adicionales debemos obtener sus IDs de producto, para luego 
            // cargar todo el producto y todos sus formatos
            var saleFormats = (@params.CategoryIdToFilterProducts.HasValue
                    ? UnitOfWork.CurrentSession.CreateQuery(hql + " left join p.Categories c where c.Id = :categoryId")
                        .SetParameter("categoryId", @params.CategoryIdToFilterProducts.Value)
                    : UnitOfWork.CurrentSession.CreateQuery(hql))
                .SetResultTransformer(NHibernate.Transform.Transformers.DistinctRootEntity).List<int>()
                .ToArray()
                .Partition(500)
                .SelectMany(ids => UnitOfWork.CurrentSession.QueryOver<SaleFormat>().WhereRestrictionOn(x => x.Product.Id).IsIn(ids).TransformUsing(NHibernate.Transform.Transformers.DistinctRootEntity).List())
                .ToArray();

            // Only price lists that are not deleted are loaded. The array is reused for every
            // product and for every additional format.
            var priceLists = UnitOfWork.CurrentSession.Query<PriceList>().Where(x => x.DeletionDate == null).ToArray();
            // Warehouses are loaded once and passed only to ConfigureProductAndMenuProperties.
            var warehouses = UnitOfWork.CurrentSession.Query<Warehouse>().Where(x => x.DeletionDate == null).ToArray();

            // usamos un diccionario + cache en lugar de llamar X veces a displayDAO para obtener el orden de cada producto
            // porque es muy lento
            var productIdToOrderInFamily = BuildOrderCache(saleFormats);

            // The settings are read once per export, so every model in the run sees the same
            // module flag.
            var enableSaleFormatsModule = settingsStore.Load().EnableSaleFormatsModule;
            // Products with no additional formats get no key in this dictionary.
            // GetAdditionalSaleFormatsModelsForProduct handles a missing key by using an empty
            // array.
            var additionalSaleFormatsByProductId = saleFormats.Where(x => !x.IsBase).GroupBy(x => x.Product.Id).ToDictionary(x => x.Key, x => x.ToArray());

            // The Select is deferred, so nothing is built until enumeration. Each enumeration
            // builds fresh models. The order-cache indexer cannot miss, because BuildOrderCache
            // keyed its map on the products of these same base formats.
            return saleFormats
                .Where(x => x.IsBase)
                .Select(saleFormat => ToProductModel(saleFormat, priceLists, warehouses, productIdToOrderInFamily[saleFormat.Product.Id],
                                                     enableSaleFormatsModule, additionalSaleFormatsByProductId));
        }

        /// <summary>
        /// Maps each product of a base sale format to its display priority within its family, or to
        /// null when it has none. Dictionary.Add throws on a repeated key, so each product must
        /// appear in only one base format.
        /// </summary>
        private IDictionary<int, int?> BuildOrderCache(IEnumerable<SaleFormat> saleFormats)
        {
            // Products are grouped by family ID so that display orders are fetched once per
            // family.
            var families = saleFormats.Where(s => s.IsBase).Select(x => x.Product).GroupBy(x => x.Family.Id).ToArray();
            var map = new Dictionary<int, int?>();

            foreach (var group in families)
            {
                // Family ID 0 is taken to mean "no family", so no DAO call is made for it.
                if (group.Key == 0)
                {
                    // productos sin familia, por lo tanto ninguno tiene orden
                    foreach (var product in group)
                        map.Add(product.Id, null);
                }
                else
                {
                    // Con la ida a buscar TODO lo que tenemos del DisplayOrder de la familia, nos ahorramos
                    // hacer queries para cada producto de la familia
                    var orders = displayDAO.GetFamilyItems(group.Key);
                    // Example: family 3 holds products 10 and 11, and the DAO returns only entity
                    // 10 with priority 2. The map then gets 10→2 and 11→null.
                    foreach (var product in group)
                        map.Add(product.Id, orders.FirstOrDefault(x => x.EntityId == product.Id)?.Priority);
                }
            }

            // A null value later becomes a NotFound Order in ToProductModel.
            return map;
        }

        /// <summary>
        /// An ID of 0 becomes null before AsFound. So id 0 with "FamilyId" yields a found null,
        /// while 7 yields 7.
        /// </summary>
        protected static XOptionalNullable<int> IdToXOptionalNullable(int id, string elementOrAttribute)
            => (id != 0 ? new int?(id) : null).AsFound(elementOrAttribute);
        /// <summary>
        /// Builds the model for one base sale format. The shared lookups come from
        /// GetItemsToExport, which loads them once for all products.
        /// </summary>
        protected ProductModel ToProductModel(SaleFormat saleFormat,
                                              PriceList[] priceLists,
                                              Warehouse[] warehouses,
                                              int? orderInFamily,
                                              bool enableSaleFormatsModule,
                                              Dictionary<int, SaleFormat[]> additionalSaleFormatsByProductId)
        {
            // Identity, naming and style come from the sale format. Family, VAT, barcodes, sizes
            // and colors come from its product.
            var model = new ProductModel
            {
                Id = saleFormat.Product.Id,
                Name = saleFormat.Name,
                BaseSaleFormatId = saleFormat.Id.AsFound("BaseSaleFormatId"),
                ButtonText = saleFormat.Style.Text.AsFound("ButtonText"),
                Color = saleFormat.Style.BackColor.AsFound("Color"),
                PLU = (saleFormat.Product.PriceLookUpCode ?? "").AsFound("PLU"),
                FamilyId = IdToXOptionalNullable(saleFormat.Product.Family.Id, "FamilyId"),
                VatId = saleFormat.Product.Vat.Id,
                UseAsDirectSale = saleFormat.Product.UseAsDirectSale.AsFound("UseAsDirectSale"),
                SaleableAsMain = saleFormat.SaleableAsMain.AsFound("SaleableAsMain"),
                PreparationTypeId = IdToXOptionalNullable(saleFormat.Product.PreparationType.Id, "PreparationTypeId"),
                PreparationOrderId = IdToXOptionalNullable(saleFormat.Product.PreparationOrder.Id, "PreparationOrderId"),

                Order = orderInFamily.HasValue ?
                            XOptionalNullable<int>.Found("Order", orderInFamily.Value) : XOptionalNullable<int>.NotFound("Order"),

                Barcodes = saleFormat.Product.GetAllBarcodes().Select(x => new BarcodeModel
                {
                    Value = x.Value,
                    ColorId = x.Color.Id == 0 ?
                                XOptionalNullable<int>.NotFound("ColorId") : XOptionalNullable<int>.Found("ColorId", x.Color.Id),
                    SizeId = x.Size.Id == 0 ?
                                XOptionalNullable<int>.NotFound("SizeId") : XOptionalNullable<int>.Found("SizeId", x.Size.Id)
                }).ToArray().AsFound("Barcodes"),

                Prices = priceLists.Where(x => x.HasFormat(saleFormat.Id)).Select(pl => new ProductPriceModel
                {
                    PriceListId = pl.Id,
                    MainPrice = GetPrice(pl, saleFormat, SaleFormatRole.Main, "MainPrice"),
                    AddinPrice = GetPrice(pl, saleFormat, SaleFormatRole.Addin, "AddinPrice"),
                    MenuItemPrice = enableSaleFormatsModule ?
                                            GetPrice(pl, saleFormat, SaleFormatRole.MenuItem, "MenuItemPrice") :
                                            XOptionalNullable<decimal>.NotFound("MenuItemPrice")
                }).ToArray().AsFound("Prices"),

                DeletionDate = saleFormat.DeletionDate.AsOptional("DeletionDate"),

                Sizes = GetSizes(saleFormat.Product.Sizes),

                Colors = GetColors(saleFormat.Product.Colors)
            };

            // campos que dependen de la versión
            saleFormat.GetAddinRoles().FirstOrDefault().ToMaybe()
                      .Match(() =>
                      {
                          // With no addin role, all three addin fields are reported as not found
                          // rather than empty.
                          model.MinAddins = XOptionalNullable<int>.NotFound("MinAddins");
                          model.MaxAddins = XOptionalNullable<int>.NotFound("MaxAddins");
                          model.Addins = XOptionalNullable<int[]>.NotFound("Addins");
                      },
                             role =>
                             {
                                 // Only the first addin role feeds these flat fields. The full
                                 // list of roles goes to AddinRoles below.
                                 model.MinAddins = role.Min.AsFound("MinAddins");
                                 model.MaxAddins = role.Max.AsFound("MaxAddins");
                                 model.Addins = role.GetAddins().Select(x => x.Id).ToArray().AsFound("Addins");
                             });

            // This is called regardless of the branch above, so AddinRoles is NotFound exactly
            // when that branch took the empty path.
            model.AddinRoles = GetAddinRolesModel(saleFormat);
            // The defined options are read once and then checked with Any. An empty set yields
            // NotFound instead of an empty array.
            var definedStorageOptions = saleFormat.Product.GetDefinedStorageOptions();
            model.StorageOptions = definedStorageOptions.Any()
                    ? definedStorageOptions.Select(x => new ProductStorageOptionModel
                    {
                        WarehouseId  = x.Warehouse.Id,
                        Location     = x.Location,
                        MinStock     = x.MinStock,
                        MaxStock     = x.MaxStock,
                        ColorId      = x.Color.Id == 0 ? XOptionalNullable<int>.NotFound("ColorId") : XOptionalNullable<int>.Found("ColorId", x.Color.Id),
                        SizeId       = x.Size.Id == 0 ? XOptionalNullable<int>.NotFound("SizeId") : XOptionalNullable<int>.Found("SizeId", x.Size.Id)
                    }).ToArray().AsFound("StorageOptions")
                    : XOptionalNullable<ProductStorageOptionModel[]>.NotFound("StorageOptions");

            // si el modulo no está habilitado, dejamos los formatos adicionales vacíos, en caso de que existan
            model.AdditionalSaleFormats = enableSaleFormatsModule ?
                    GetAdditionalSaleFormatsModelsForProduct(saleFormat.Product, priceLists, additionalSaleFormatsByProductId).AsFound("AdditionalSaleFormats")
                    : XOptionalNullable<SaleFormatModel[]>.NotFound("AdditionSaleFormats");

            // campos sólo para los menues
            ConfigureProductAndMenuProperties(model, saleFormat, warehouses);
            // The model is complete here, including any subclass-specific fields added by the
            // hook.
            return model;
        }

        /// <summary>
        /// An empty size array is reported as NotFound, so a found Sizes value always has at least
        /// one entry. Only the IDs are exported.
        /// </summary>
        private XOptional<SizeProductModel[]> GetSizes(Size[] productSizes)
        {
            if (productSizes.Length == 0)
                return XOptionalNullable<SizeProductModel[]>.NotFound("Sizes");

            return XOptionalNullable<SizeProductModel[]>.Found("Sizes", productSizes.Select(x => new SizeProductModel
            {
                Id = x.Id
            }).ToArray());
        }

        /// <summary>
        /// Follows the same rule as GetSizes: no colors means NotFound, otherwise only the color
        /// IDs are exported.
        /// </summary>
        private XOptional<ColorProductModel[]> GetColors(Color[] productColors)
        {
            if (productColors.Length == 0)
                return XOptionalNullable<ColorProductModel[]>.NotFound("Colors");

            return XOptionalNullable<ColorProductModel[]>.Found("Colors", productColors.Select(x => new ColorProductModel
            {
                Id = x.Id
            }).ToArray());
        }

        /// <summary>
        /// Only called when the sale-formats module is enabled. For that reason MenuItemPrice is
        /// not gated by the setting here, unlike in ToProductModel.
        /// </summary>
        private SaleFormatModel[] GetAdditionalSaleFormatsModelsForProduct(ProductBase product, IEnumerable<PriceList> priceLists, Dictionary<int, SaleFormat[]> additionalSaleFormatsByProductId)
        {
            // A product absent from the dictionary has no additional formats and produces an empty
            // array.
            return (additionalSaleFormatsByProductId.ContainsKey(product.Id) ? additionalSaleFormatsByProductId[product.Id] : Array.Empty<SaleFormat>())
                .Select(x =>
                {
                    // The first addin role, or null, sets the initial MinAddins and MaxAddins. The
                    // Match below assigns them again and also sets Addins.
                    var role = x.GetAddinRoles().FirstOrDefault();
                    var sfModel = new SaleFormatModel
                    {
                        Id = x.Id,
                        Name = x.Name,
                        Ratio = x.Ratio,
                        ButtonText = x.Style.Text.AsFound("ButtonText"),
                        Color = x.Style.BackColor.AsFound("Color"),
                        SaleableAsMain = x.SaleableAsMain.AsFound("SaleableAsMain"),
                        SaleableAsAddin = x.SaleableAsAddin.AsFound("SaleableAsAddin"),
                        AskForAddins = x.AskForAddins.AsFound("AskForAddins"),
                        MinAddins = role == null ? XOptionalNullable<int>.NotFound("MinAddins") : role.Min.AsFound("MinAddins"),
                        MaxAddins = role == null ? XOptionalNullable<int>.NotFound("MaxAddins") : role.Max.AsFound("MaxAddins"),
                        DeletionDate = x.DeletionDate.AsFound("DeletionDate"),
                        Prices = priceLists.Where(y => y.HasFormat(x.Id)).Select(pl => new ProductPriceModel
                        {
                            PriceListId = pl.Id,
                            MainPrice = GetPrice(pl, x, SaleFormatRole.Main, "MainPrice"),
                            AddinPrice = GetPrice(pl, x, SaleFormatRole.Addin, "AddinPrice"),
                            MenuItemPrice = GetPrice(pl, x, SaleFormatRole.MenuItem, "MenuItemPrice")
                        }).ToArray().AsFound("Prices"),
                        PreparationTimeInMinutes = x.PreparationTimeInMinutes.AsFound("PreparationTimeInMinutes"),
                        PreparationTimeWarningMinutes = x.PreparationTimeWarningMinutes.AsFound("PreparationTimeWarningMinutes")
                    };

                    // campos condicionales por versión
                    x.GetAddinRoles().FirstOrDefault().ToMaybe()
                      .Match(() =>
                      {
                          sfModel.MinAddins = XOptionalNullable<int>.NotFound("MinAddins");
                          sfModel.MaxAddins = XOptionalNullable<int>.NotFound("MaxAddins");
                          sfModel.Addins = XOptionalNullable<int[]>.NotFound("Addins");
                      },
                             role =>
                             {
                                 // These values come from the first role, matching how the base
                                 // format's flat addin fields are filled.
                                 sfModel.MinAddins = role.Min.AsFound("MinAddins");
                                 sfModel.MaxAddins = role.Max.AsFound("MaxAddins");
                                 sfModel.Addins = role.GetAddins().Select(x => x.Id).ToArray().AsFound("Addins");
                             });

                    // el roll (solo hasta la v6.7.1.18322)
                    sfModel.AddinRoles = GetAddinRolesModel(x);

                    // Each additional format yields exactly one model, in the dictionary's order.
                    return sfModel;
                }).ToArray();
        }

        /// <summary>
        /// Returns NotFound when the format has no addin roles. Otherwise every role is mapped, in
        /// the order GetAddinRoles returns them.
        /// </summary>
        private XOptional<AddinRoleModel[]> GetAddinRolesModel(SaleFormat sf)
        {
            if (!sf.GetAddinRoles().Any())
                return XOptionalNullable<AddinRoleModel[]>.NotFound("AddinRoles");

            return XOptionalNullable<AddinRoleModel[]>.Found("AddinRoles", sf.GetAddinRoles().Select(role => new AddinRoleModel
            {
                Name = role.Name,
                ButtonText = role.Style.Text.AsFound("ButtonText"),
                UsePreparationType = role.UsePreparationType.AsFound("UsePreparationType"),
                Color = role.Style.BackColor.AsFound("Color"),
                MinAddins = role.Min.AsFound("MinAddins"),
                MaxAddins = role.Max.AsFound("MaxAddins"),
                AdditionMode = role.AdditionMode.AsFound("AdditionMode"),
                Addins = role.GetAddins().Select(a => a.Id).ToArray().AsFound("Addins")
            }).ToArray());
        }

        /// <summary>
        /// GetPrice is only called after HasPrice confirms a price for that format and role. A
        /// missing price is passed to AsFound as null rather than reported through NotFound.
        /// </summary>
        private static XOptionalNullable<decimal> GetPrice(PriceList priceList, SaleFormat saleFormat, SaleFormatRole role, string nodeOrAttribute)
            => (priceList.HasPrice(saleFormat.Id, role) ? new decimal?(priceList.GetPrice(saleFormat.Id, role)) : null).AsFound(nodeOrAttribute);
    }
}
