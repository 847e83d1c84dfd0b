/*
 * Imports products and menus from integration documents into the catalogue, one model at a time,
 * and then wires up their addins in a second pass. SaveItem finds or creates the product together
 * with its base sale format. Both must be new, or both must exist and belong together. It then
 * applies each optional model field that is present, calls helpers for additional formats, menu
 * groups, preparation options, prices, stock and barcode settings and display order, and finally
 * flushes and evicts the product. AfterSaveItems runs once the whole batch is saved, because
 * addins and addin roles point at other sale formats by id. It runs four passes in a fixed order
 * and stops at the first failure. Every read and write goes through the ambient UnitOfWork
 * session.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;
using log4net;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using NHibernate.Transform;
    using DomainException = CALVILIO.POS.Common.Exceptions.DomainException;

    /// <summary>
    /// Shared product importer for the concrete document formats. TDocument is the document type
    /// that the validator and reader given to the base Importer handle, and every item is read as a
    /// ProductModel.
    /// </summary>
    public abstract class ProductBaseImporter<TDocument> : Importer<TDocument, ProductModel>
    {
        /// <summary>
        /// Stores display priorities per family and per POS group; only UpdateDisplayOrder uses it.
        /// </summary>
        private readonly IDisplayOrderDAO displayOrderDAO;
        /// <summary>
        /// Builds the cost price calculators that SaveItem hands to product.UpdateCostPrice, either
        /// one global calculator or one keyed by warehouse.
        /// </summary>
        private readonly ICostPriceCalculatorFactory costPriceCalculatorFactory;
        /// <summary>
        /// Builds the combined barcode and storage settings, with a separate factory method for
        /// products sold by size and colour.
        /// </summary>
        private readonly IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory;

        protected ProductBaseImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            IDisplayOrderDAO displayOrderDao,
            IObjectPersister<ServerSettings> settingsStore,
            ICostPriceCalculatorFactory costPriceCalculatorFactory,
            IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory)
            : base(logger, validator, reader, settingsStore)
        {
            this.displayOrderDAO = displayOrderDao;
            this.costPriceCalculatorFactory = costPriceCalculatorFactory;
            this.storageAndBarcodeSettingsFactory = storageAndBarcodeSettingsFactory;
        }

        /// <summary>
        /// Saves one model inside the current unit of work. Most model fields are optional: a field
        /// that is absent leaves the stored value as it is, while a field present with null clears
        /// or resets the value where the helper allows it. Any validation failure throws
        /// ArgumentException. Addins and addin roles are not touched here; AfterSaveItems handles
        /// them once every item of the batch exists.
        /// </summary>
        protected override void SaveItem(ProductModel model, GlobalData global)
        {
            // Runs before anything is loaded or written, so a model with duplicate role names is
            // rejected without side effects.
            AssertAddinRoleNamesAreDifferent(model);

            var product = UnitOfWork.CurrentSession.Get<ProductBase>(model.Id);
            // Without BaseSaleFormatId the base format shares the product id. For example, a model
            // with Id 15 and no BaseSaleFormatId looks up SaleFormat 15.
            var baseFormat = UnitOfWork.CurrentSession.Get<SaleFormat>(model.BaseSaleFormatId.IsPresent ? model.BaseSaleFormatId.Value : model.Id);

            // The three checks below cover every mismatched pair: an existing product whose base
            // format id is unknown, a known format id with no product, and a format that belongs
            // to a different product.
            if (product != null && baseFormat == null)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_PRODUCT_ALREADY_HAS_DIFFERENT_BASE_FORMAT, product.Id, product.Name));
            }
            if (product == null && baseFormat != null)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_BASE_FORMAT_ALREADY_HAS_DIFFERENT_PRODUCT, baseFormat.Id, baseFormat.Name));
            }
            if (product != null && baseFormat != null && baseFormat.Product.Id != product.Id)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_BASE_FORMAT_ID, baseFormat.Id, baseFormat.Name, baseFormat.Product.Id, baseFormat.Product.Name));
            }

            Check.Ensure((product != null && baseFormat != null) || (product == null && baseFormat == null),
                "O bien producto y formato son nuevos, o bien son antiguos y válidos. Se supone que los ifs de antes verifican esto.");

            // Creation branch. It is reached only when both the product and its base format are
            // new, which the checks above guarantee.
            if (product == null)
            {
                // Menus are created as Menu and everything else as Product. Only a Product gets
                // the global default unit of measurement as its stock unit.
                product = model.IsMenu ? (ProductBase)new Menu(model.Name) : new Product(model.Name);

                if (!model.IsMenu)
                {
                    product.As<Product>().StockUnit = global.DefaultUnitOfMeasurement;   
                }

                // The integration id is set on the entity before Replicate, which stores it under
                // that exact id. ReplicationMode.Exception makes NHibernate throw if a row with
                // that id already exists rather than overwrite it.
                product.SetIdFromIntegrationServices(model.Id);
                UpdateDeletionDate(product, model.DeletionDate);
                UnitOfWork.CurrentSession.Replicate(product, NHibernate.ReplicationMode.Exception);

                // Every new product gets a blank data sheet at this point, so the data sheet query
                // further down finds one row for it.
                SaveDataSheet(product);

                // The base format starts with the product name, a style built from the model name
                // and no addin roles. Roles are filled later by AfterSaveItems.
                baseFormat = SaleFormat.Base(product, product.Name, true, true, new Style(model.Name), new AddinRole[0]);
                UpdateDeletionDate(baseFormat, model.DeletionDate);
                baseFormat.SetIdFromIntegrationServices(model.BaseSaleFormatId.IsPresent ? model.BaseSaleFormatId.Value : model.Id);

                UnitOfWork.CurrentSession.Replicate(baseFormat, NHibernate.ReplicationMode.Exception);
            }

            // Runs while format.Name still holds the stored name, so presentation texts that
            // matched the old name can follow the new one before UpdateNameAndStyle receives the
            // model name.
            UpdatePresentationTexts(baseFormat, model.Name);
            UpdateNameAndStyle(baseFormat, model.Name, model.ButtonText, model.Color);
            // Both preparation times must be given together or not at all; see
            // UpdatePreparationTime for the ranges.
            UpdatePreparationTime(baseFormat, model.PreparationTimeInMinutes, model.PreparationTimeWarningMinutes);

            product.Name = model.Name;
            // First throws InvalidOperationException when VatId is not among the known VATs, so an
            // unknown VAT aborts the item.
            product.Vat = global.Vats.First(x => x.Id == model.VatId);

            // PLU, sold-by-weight and direct-sale flags change only when the model carries them.
            model.PLU.IfPresent(plu => product.PriceLookUpCode = plu);
            model.IsSoldByWeight.IfPresent(isSoldByWeight => product.IsSoldByWeight = isSoldByWeight);
            model.UseAsDirectSale.IfPresent(directSale => product.UseAsDirectSale = directSale);

            // Applies to existing products too; the creation branch only covered new ones.
            UpdateDeletionDate(product, model.DeletionDate);

            // Loads this product's data sheet so it can share the product's deletion date.
            // DistinctRootEntity collapses duplicate root rows before SingleOrDefault picks the
            // single result.
            var dataSheet = UnitOfWork.CurrentSession.QueryOver<ProductDataSheet>()
                .Where(pds => pds.Product.Id == product.Id)
                .TransformUsing(Transformers.DistinctRootEntity)
                .SingleOrDefault();

            UpdateDeletionDate(dataSheet, model.DeletionDate);
                
            // Defaults: current values are mantained if not specified explicitly
            var newBarcodes = product.GetAllBarcodes().ToArray();
            var newStorageOptions = product.GetDefinedStorageOptions().ToArray();
            var newSizes = product.Sizes;
            var newColors = product.Colors;

            // A present list replaces the whole current set. For example, an empty Barcodes list
            // removes every barcode, while an absent list keeps them.
            model.Barcodes.IfPresent(barcodes => newBarcodes = GetBarcodes(product, barcodes, global));
            model.StorageOptions.IfPresent(options => newStorageOptions = GetStorageOptions(product, options, global));

            // Each size and colour id must exist in the global data, otherwise GetSize or GetColor
            // throws with the message built here.
            model.Sizes.IfPresent(sizes => newSizes = sizes.Select(s => GetSize(global, s.Id, Localize.Text(Res.Msg.MSG_PRODUCT_SIZE_DOES_NOT_EXIST, product.Name, s.Id))).ToArray());
            model.Colors.IfPresent(colors => newColors = colors.Select(c => GetColor(global, c.Id, Localize.Text(Res.Msg.MSG_PRODUCT_COLOR_DOES_NOT_EXIST, product.Name, c.Id))).ToArray());

            // Sizes and colours must both be empty or both be non-empty. For example, 2 sizes and
            // 0 colours gives false ^ true, which is true and throws.
            if (newSizes.Length == 0 ^ newColors.Length == 0)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PRODUCT_BARCODE_WITH_SIZE_AND_COLOR, product.Name));
            }

            // A product with sizes, and therefore also colours, gets per-variant settings; any
            // other product gets plain ones.
            var storageAndBarcodes = newSizes.Any()
                ? storageAndBarcodeSettingsFactory.CreateForSizeAndColor(product, newSizes, newColors, newBarcodes, newStorageOptions)
                : storageAndBarcodeSettingsFactory.Create(product, newBarcodes, newStorageOptions);

            product.SetStorageAndBarcodeSettings(storageAndBarcodes);

            // When both CostPrice and CostPrices are present, the per-warehouse calculator is set
            // second and is the one that remains.
            model.CostPrice.IfPresent(costPrice => product.UpdateCostPrice(costPriceCalculatorFactory.CreateGlobal(costPrice)));
            model.CostPrices.IfPresent(costPrices =>
                    {
                        var warehouseCostPrices = costPrices
                            .Select(x =>
                            {
                                // Each warehouse id must match exactly one known warehouse; an
                                // unknown id throws with the product name and that id.
                                var warehouse = global.Warehouses.SingleOrDefault(w => w.Id == x.WarehouseId);
                                if (warehouse == null)
                                {
                                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_STORAGE_OPTIONS_WAREHOUSE_DOES_NOT_EXIST, product.Name, x.WarehouseId));
                                }
                                return new CostPriceByWarehouse(warehouse.Id, x.CostPrice);
                            })
                            .ToArray();

                        product.UpdateCostPrice(costPriceCalculatorFactory.CreateByWarehouse(product, warehouseCostPrices));
                    });

            model.AskForPreparationNotes.IfPresent(ask => product.AskForPreparationNotes = ask);
            // true maps to ProductPrintMode.Always and false to IfHasPrice.
            model.PrintWhenPriceIsZero.IfPresent(printWhenPriceIsZero => product.PrintMode = printWhenPriceIsZero ? ProductPrintMode.Always : ProductPrintMode.IfHasPrice);

            // Must run before UpdateDisplayOrder, which reads product.Family.
            SetFamily(model, global.Families, product);

            // Saleable as main defaults to true. Saleable as addin defaults to true for products
            // and false for menus, unless the model says otherwise.
            var saleableAsMain = !model.SaleableAsMain.IsPresent || model.SaleableAsMain.Value;
            var saleableAsAddin = model.SaleableAsAddin.IsPresent
                                                ? model.SaleableAsAddin.Value
                                                : !baseFormat.Product.IsMenu;

            baseFormat.Saleable(saleableAsMain, saleableAsAddin);
            UpdateDeletionDate(baseFormat, model.DeletionDate);

            // Applied after UpdateNameAndStyle, and only when a colour is given.
            model.Color.IfPresent(color => baseFormat.Style.BackColor = color);

            model.AskForAddins.IfPresent(ask => baseFormat.SetAskForAddins(ask));

            if (product.IsMenu)
            {
                var menu = (Menu)product;

                // Must run for menus, because SetMenuGroups reads MenuGroups.Value directly.
                SetMenuGroups(menu, model, global.PreparationOrders);

                menu.Tag = model.Tag.Value;
            }
            else
            {
                // Preparation options and additional sale formats apply only to non-menu products;
                // SetAdditionalSaleFormats enforces this with Check.Require.
                SetPreparationOptions((Product)product, model, global.PreparationTypes, global.PreparationOrders);

                SetAdditionalSaleFormats(product, model, global);
            }

            // Each listed price list must exist, otherwise the whole item fails. Price lists that
            // are not listed keep their prices.
            model.Prices.IfPresent(ps => ps.Each(x =>
            {
                var priceList = global.PriceLists.FirstOrDefault(pl => pl.Id == x.PriceListId);
                if (priceList == null)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_SALE_CENTER_OR_SPECIAL_PRICELIST_ID, model.Name, x.PriceListId));
                }

                // When no menu item price is given, the format's current main price in that list
                // is used, or 0 if it has none. For example, an existing main price of 4.50
                // becomes the menu item price.
                var avgDirectSalePrice = priceList.HasPrice(baseFormat.Id, SaleFormatRole.Main) ? priceList.GetPrice(baseFormat.Id, SaleFormatRole.Main) : 0m;

                // Menus never store an addin price; any AddinPrice in the model is dropped for
                // them.
                var prices = new Prices(x.MainPrice.AsNullable(),
                    !model.IsMenu ? x.AddinPrice.AsNullable() : null, x.MenuItemPrice.IsPresent ? x.MenuItemPrice.AsNullable() : avgDirectSalePrice);

                // Stores the prices with the format's average cost price and the list's current
                // VAT id for this format, so the VAT mapping of the list is kept.
                priceList.SetPrice(baseFormat.Id,
                                    baseFormat.AvgCostPrice,
                                    prices,
                                    priceList.GetVatId(baseFormat.Id),
                                    ReferenceCostPriceUpdateMode.Always);
            }));

            // The display order uses the family set by SetFamily above.
            UpdateDisplayOrder(model, product, global);

            // Runs last because IsSoldBySizeAndColor reflects the storage and barcode settings
            // applied above.
            if (product.IsSoldBySizeAndColor)
            {
                AssertSizeAndColorConfigurationIsValid(model);
            }

            UnitOfWork.Current.Flush(); // esto causa que los ids sean setteados
            // Evicting drops the product from the session cache, so the AfterSaveItems passes load
            // fresh instances by id.
            UnitOfWork.CurrentSession.Evict(product);
        }

        /// <summary>
        /// Checks both optional preparation times and applies them. Absent means leave as it is,
        /// and present but null clears the value. For example, 30 and 10 minutes are accepted, 10
        /// and 10 throw, and null time with 5 warning throws.
        /// </summary>
        private void UpdatePreparationTime(SaleFormat format, XOptionalNullable<int> preparationTimeInMinutes, XOptionalNullable<int> preparationTimeWarningMinutes)
        {
            // Exactly one of the two being present is rejected.
            if (preparationTimeInMinutes.IsPresent ^ preparationTimeWarningMinutes.IsPresent)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_PRODUCT_MUST_HAVE_PREPARATION_TIME_AND_PREPARATION_WARINING_TIME, format.Name));
            }

            if (!preparationTimeInMinutes.IsPresent &&
                !preparationTimeWarningMinutes.IsPresent)
            {
                return; // no hace nada
            }

            // Both are present here, so a warning without a time is the only null combination that
            // is refused. A time with a null warning is accepted.
            if (preparationTimeWarningMinutes.HasValue && !preparationTimeInMinutes.HasValue)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_PRODUCT_PREPARATION_TIME_IS_REQUIRED, format.Name));
            }

            // Each time given must be at least 1 minute, and the warning must be strictly less
            // than the time.
            if (preparationTimeInMinutes.HasValue && preparationTimeInMinutes.Value <= 0)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_PRODUCT_INVALID_PREPARATION_TIME_IS_REQUIRED, format.Name));
            }

            if (preparationTimeWarningMinutes.HasValue && preparationTimeWarningMinutes.Value <= 0)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_PRODUCT_INVALID_PREPARATION_WARNING_TIME_IS_REQUIRED, format.Name));
            }

            if (preparationTimeInMinutes.HasValue &&
                preparationTimeWarningMinutes.HasValue &&
                preparationTimeWarningMinutes.Value >= preparationTimeInMinutes.Value)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_PRODUCT_INVALID_PREPARATION_TIME_IS_GREATER_OR_EQUAL_THAN_PREPARATION_TIME, format.Name));
            }

            // Null values pass through, so null for both clears the preparation time.
            format.SetPreparationTime(preparationTimeInMinutes.HasValue ? preparationTimeInMinutes.Value : (int?)null, preparationTimeWarningMinutes.HasValue ? preparationTimeWarningMinutes.Value : (int?)null);
        }

        /// <summary>
        /// Checks only what this model declares. Stored addins or formats that the model does not
        /// mention are not inspected.
        /// </summary>
        private void AssertSizeAndColorConfigurationIsValid(ProductModel model)
        {
            if (model.IsSoldByWeight.IsPresent && model.IsSoldByWeight.Value)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_CANNOT_BE_SOLD_BY_WEIGHT_WHEN_IS_SOLD_BY_SIZE_AND_COLOR, model.Name));
            }

            if (model.SaleableAsAddin.IsPresent && model.SaleableAsAddin.Value)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_CANNOT_BE_SOLD_AS_ADDIN_WHEN_IS_SOLD_BY_SIZE_AND_COLOR, model.Name));
            }

            if (model.AskForAddins.IsPresent && model.AskForAddins.Value)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_CANNOT_ASK_BY_ADDINS_WHEN_IS_SOLD_BY_SIZE_AND_COLOR, model.Name));
            }

            if (model.AdditionalSaleFormats.IsPresent && model.AdditionalSaleFormats.Value.Length > 0)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_CANNOT_HAVE_ADDITIONAL_FORMATS_WHEN_IS_SOLD_BY_SIZE_AND_COLOR, model.Name));
            }

            if ((model.Addins.IsPresent && model.Addins.Value.Length > 0) ||
                (model.AddinRoles.IsPresent && model.AddinRoles.Value.Length > 0))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_CANNOT_HAVE_ADDINS_WHEN_IS_SOLD_BY_SIZE_AND_COLOR, model.Name));
            }
        }

        /// <summary>
        /// Fails with the message the caller built, so each caller can report its own context.
        /// SingleOrDefault also throws if two sizes share the id.
        /// </summary>
        private Size GetSize(GlobalData global, int sizeId, string errorMessage)
        {
            Size size = global.Sizes.SingleOrDefault(s => s.Id == sizeId);
            if (size == null)
            {
                throw new ArgumentException(errorMessage);
            }
            return size;
        }

        /// <summary>
        /// Works the same way as GetSize, but looks up colours.
        /// </summary>
        private Color GetColor(GlobalData global, int colorId, string errorMessage)
        {
            Color color = global.Colors.SingleOrDefault(c => c.Id == colorId);
            if (color == null)
            {
                throw new ArgumentException(errorMessage);
            }
            return color;
        }

        /// <summary>
        /// Role names must be unique within one role list; the same name may appear on different
        /// formats. The comparison uses plain string equality, so "Salsa" twice throws while
        /// "Salsa" and "salsa" do not.
        /// </summary>
        private void AssertAddinRoleNamesAreDifferent(ProductModel model)
        {
            if (model.AddinRoles.IsPresent)
            {
                if (model.AddinRoles.Value.GroupBy(x => x.Name).Count(x => x.Count() > 1) > 0)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_ADDIN_ROLE_NAMES, model.Name));
                }
            }

            // Only additional formats that declare AddinRoles are checked, and errors name them as
            // product/format.
            foreach (var saleFormat in model.AdditionalSaleFormats.IsPresent ? model.AdditionalSaleFormats.Value.Where(x => x.AddinRoles.IsPresent) : Enumerable.Empty<SaleFormatModel>())
            {
                if (saleFormat.AddinRoles.Value.GroupBy(x => x.Name).Count(x => x.Count() > 1) > 0)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_ADDIN_ROLE_NAMES, string.Format("{0}/{1}", model.Name, saleFormat.Name)));
                }
            }
        }

        /// <summary>
        /// A text equal to the current name is treated as following the name; a custom text is
        /// kept. For example, Name "Café", PreparationText "Café", DocumentText "CAFE SOLO" and new
        /// name "Café solo" give preparation text "Café solo" and keep "CAFE SOLO".
        /// </summary>
        private void UpdatePresentationTexts(SaleFormat format, string newName)
        {
            var preparationText = format.Name == format.PreparationText ? newName : format.PreparationText;
            var documentText = format.Name == format.DocumentText ? newName : format.DocumentText;
            
            format.SetPresentationText(documentText, preparationText);
        }

        /// <summary>
        /// Creates or updates each additional format listed in the model, matched by its id.
        /// Formats that are not listed are left untouched apart from the deletion cascade at the
        /// end.
        /// </summary>
        private void SetAdditionalSaleFormats(ProductBase product, ProductModel model, GlobalData global)
        {
            Check.Require(!product.IsMenu, "Este método no debería llamarse para menús");

            model.AdditionalSaleFormats.IfPresent(formats =>
            {
                formats.ToList().ForEach(formatModel =>
                {
                    var format = UnitOfWork.CurrentSession.Get<SaleFormat>(formatModel.Id);
                    if (format == null)
                    {
                        // A new format starts with ratio 0 and gets its real ratio from SetRatio
                        // below, after it has been replicated under the model id.
                        format = SaleFormat.Additional((Product)product, formatModel.Name, 0);
                        UpdateDeletionDate(format, formatModel.DeletionDate);
                        format.SetIdFromIntegrationServices(formatModel.Id);
                        UnitOfWork.CurrentSession.Replicate(format, NHibernate.ReplicationMode.Exception);
                    }
                    // Runs for existing formats as well as new ones.
                    UpdateDeletionDate(format, formatModel.DeletionDate);

                    UpdatePresentationTexts(format, formatModel.Name);
                    UpdateNameAndStyle(format, formatModel.Name, formatModel.ButtonText, formatModel.Color);
                    UpdatePreparationTime(format, formatModel.PreparationTimeInMinutes, formatModel.PreparationTimeWarningMinutes);

                    format.SetRatio(formatModel.Ratio);
                    var saleableAsMain = !formatModel.SaleableAsMain.IsPresent || formatModel.SaleableAsMain.Value;
                    // Unlike the base format, an additional format is saleable as addin only if
                    // the model says so explicitly.
                    var saleableAsAddin = formatModel.SaleableAsAddin.IsPresent && formatModel.SaleableAsAddin.Value;
                    format.Saleable(saleableAsMain, saleableAsAddin);

                    formatModel.ButtonText.IfPresent(text => format.Style.Text = text);
                    formatModel.Color.IfPresent(color => format.Style.BackColor = color);

                    formatModel.AskForAddins.IfPresent(ask => format.SetAskForAddins(ask));

                    formatModel.Prices.IfPresent(ps => ps.Each(priceModel =>
                    {
                        var priceList = global.PriceLists.FirstOrDefault(pl => pl.Id == priceModel.PriceListId);
                        if (priceList == null)
                        {
                            throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_SALE_CENTER_OR_SPECIAL_PRICELIST_ID, formatModel.Name, priceModel.PriceListId));
                        }
                        // formatModel.Id and format.Id are the same id here, because the format
                        // was either loaded by that id or created with it.
                        var avgDirectSalePrice = priceList.HasPrice(formatModel.Id, SaleFormatRole.Main) ? priceList.GetPrice(formatModel.Id, SaleFormatRole.Main) : 0m;
                        // Additional formats keep the addin price, since menus never reach this
                        // method.
                        var prices = new Prices(priceModel.MainPrice.AsNullable(), priceModel.AddinPrice.AsNullable(),
                            priceModel.MenuItemPrice.IsPresent ? priceModel.MenuItemPrice.AsNullable() : avgDirectSalePrice);

                        priceList.SetPrice(format.Id,
                                            format.AvgCostPrice,
                                            prices,
                                            priceList.GetVatId(format.Id),
                                            ReferenceCostPriceUpdateMode.Always);
                    }));
                });
            });

            // Corner case: si el producto (menu o normal) tiene deletionDate,
            // hay que guardar el deletionDate de todos sus formatos adicionales (que son independientes, claro)
            if (product.DeletionDate.HasValue)
            {
                // Only formats without a deletion date of their own are stamped, so earlier
                // deletions keep their dates.
                SetAdditionalSaleFormatsDeletionDate(product, product.DeletionDate.Value);
            }
        }

        /// <summary>
        /// Queries the non-base formats of the product and stamps each one that has no deletion
        /// date with the product's date.
        /// </summary>
        private void SetAdditionalSaleFormatsDeletionDate(ProductBase product, DateTime deletionDate)
        {
            UnitOfWork.CurrentSession.QueryOver<SaleFormat>()
            .Where(sf => sf.Product.Id == product.Id && !sf.IsBase)
            .TransformUsing(Transformers.DistinctRootEntity)
            .List().ToList()
            .Where(x => !x.DeletionDate.HasValue)
            .Each(f => UpdateDeletionDate(f, deletionDate.AsFound("DeletionDate")));
        }

        /// <summary>
        /// Creates the product's data sheet with blank content and the product's current deletion
        /// date. It is saved, not replicated, so its own id comes from the session.
        /// </summary>
        private static void SaveDataSheet(ProductBase product)
        {
            var dataSheet = new ProductDataSheet("", Guid.Empty, product)
            {
                DeletionDate = product.DeletionDate
            };

            UnitOfWork.CurrentSession.Save(dataSheet);
        }

        /// <summary>
        /// Order is ignored when absent. A direct-sale product gets that priority in every POS
        /// group. Otherwise the order is applied to the family only when this model carries
        /// FamilyId. For example, Order 3 with no FamilyId and no direct-sale flag changes nothing.
        /// </summary>
        private void UpdateDisplayOrder(ProductModel item, ProductBase product, GlobalData global)
        {
            if (!item.Order.IsPresent)
            {
                return;
            }

            if (item.UseAsDirectSale.IsPresent && item.UseAsDirectSale.Value)
            {
                global.PosGroups.ToList().ForEach(g => displayOrderDAO.SetProductForDirectSalePriority(g.Id, product, item.Order.Value));
            }
            else if (item.FamilyId.IsPresent)
            {
                displayOrderDAO.SetProductPriority(product.Family, product, item.Order.Value);
            }
        }

        /// <summary>
        /// Turns each barcode model into a plain barcode, or a size-and-colour barcode when both
        /// ids are given. Giving only one of the two throws, naming the barcode value.
        /// </summary>
        private ProductBarcode[] GetBarcodes(ProductBase product, BarcodeModel[] barcodes, GlobalData global)
        {
            return barcodes.Select(x =>
            {
                if (x.SizeId.IsPresent ^ x.ColorId.IsPresent)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PRODUCT_BARCODE_WITH_SIZE_AND_COLOR, product.Name, x.Value));
                }

                return x.SizeId.IsPresent && x.ColorId.IsPresent
                    ? new ProductBarcode(x.Value,
                        GetSize(global, x.SizeId.Value, Localize.Text(Res.Msg.MSG_INVALID_PRODUCT_SIZE_ID, product.Name, x.Value, x.SizeId.Value)),
                        GetColor(global, x.ColorId.Value, Localize.Text(Res.Msg.MSG_INVALID_PRODUCT_COLOR_ID, product.Name, x.Value, x.ColorId.Value)))
                    : new ProductBarcode(x.Value);
            }).ToArray();
        }

        /// <summary>
        /// Builds one storage option per model entry. Size and colour default to their Null
        /// objects, and the size and colour checks run before the warehouse check, so those errors
        /// are reported first.
        /// </summary>
        private StorageOptions[] GetStorageOptions(ProductBase product, ProductStorageOptionModel[] options, GlobalData global)
        {
            return options.Select(opts =>
            {
                var warehouse = global.Warehouses.SingleOrDefault(w => w.Id == opts.WarehouseId);
                var size = Size.Null;
                var color = Color.Null;

                if (opts.SizeId.IsPresent ^ opts.ColorId.IsPresent)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_STORAGE_OPTIONS_SIZE_AND_COLOR_DOES_NOT_EXIST, product.Name, opts.WarehouseId));
                }

                if (opts.SizeId.IsPresent && opts.ColorId.IsPresent)
                {
                    size = GetSize(global, opts.SizeId.Value, Localize.Text(Res.Msg.MSG_STORAGE_OPTIONS_SIZE_DOES_NOT_EXIST, product.Name, opts.WarehouseId, opts.SizeId.Value));
                    color = GetColor(global, opts.ColorId.Value, Localize.Text(Res.Msg.MSG_STORAGE_OPTIONS_COLOR_DOES_NOT_EXIST, product.Name, opts.WarehouseId, opts.ColorId.Value));
                }

                if (warehouse == null)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_STORAGE_OPTIONS_WAREHOUSE_DOES_NOT_EXIST, product.Name, opts.WarehouseId));
                }

                return new StorageOptions(warehouse, opts.Location, opts.MinStock, opts.MaxStock, size, color);
            }).ToArray();
        }

        /// <summary>
        /// Runs after every item is saved so that addin ids can refer to formats from the same
        /// batch. Addin lists are handled before roles. For a format that declares both, the role
        /// pass replaces all roles and overrides what the addin pass set.
        /// </summary>
        protected override ImportResult AfterSaveItems(IEnumerable<ProductModel> items, GlobalData global)
        {
            var result = SetProductAddins(items);
            if (!result.Success)
            {
                return result;
            }

            result = SetAdditionalSaleFormatsAddins(items);
            if (!result.Success)
            {
                return result;
            }

            result = SetProductAddinRoles(items);
            return !result.Success ? result : SetAdditionalSaleFormatsAddinRoles(items);
        }

        /// <summary>
        /// FamilyId has three states: absent keeps the family, present but null sets Family.Null,
        /// and a value must match a known family or the item fails.
        /// </summary>
        private static void SetFamily(ProductModel p, IEnumerable<Family> families, ProductBase product)
        {
            if (!p.FamilyId.IsPresent)
            {
                return;
            }

            if (!p.FamilyId.HasValue)
            {
                product.Family = Family.Null;
                return;
            }

            var fam = families.FirstOrDefault(x => x.Id == p.FamilyId.Value);
            if (fam == null)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_FAMILY_ID, p.Name, p.FamilyId));
            }

            product.Family = fam;
        }

        /// <summary>
        /// Rebuilds the menu's groups from the model. Each group needs a known preparation order
        /// and reuses the category of the existing group with the same name.
        /// </summary>
        private void SetMenuGroups(Menu menu, ProductModel xProduct, IEnumerable<PreparationOrder> preparationOrders)
        {
            var menuGroupsCategories = new List<MenuGroup>();

            foreach (var xGroup in xProduct.MenuGroups.Value)
            {
                var preparationOrder = preparationOrders.FirstOrDefault(x => x.Id == xGroup.PreparationOrderId);
                if (preparationOrder == null)
                {
                    throw new ArgumentException(
                        Localize.Text(Res.Msg.MSG_INVALID_PREPARATION_ORDER_ID_IN_MENU_GROUP, menu.Name, xGroup.Name, xGroup.PreparationOrderId));
                }

                var category = GetOrCreateUpdatedMenuGroupCategory(menu, xGroup);

                menuGroupsCategories.Add(new MenuGroup(xGroup.Name, preparationOrder, xGroup.MaxItems, category));
            }

            // Must run before SetGroups, because it compares the menu's old groups with the model,
            // and those old groups are gone after the replacement.
            DeleteUnusedMenuCategories(menu, xProduct);

            menu.SetGroups(menuGroupsCategories);
        }

        /// <summary>
        /// Takes the items category of the existing group with this name, or saves a new category
        /// hidden from the POS. It then adds that category to each listed product, and every listed
        /// id must load as a Product. It only adds the category; it does not remove it from
        /// products that are no longer listed.
        /// </summary>
        private static Category GetOrCreateUpdatedMenuGroupCategory(Menu menu, ProductMenuGroupModel xGroup)
        {
            var groupCategory = menu.Groups.Where(x => x.Name == xGroup.Name).SelectFirstOrDefault(x => x.ItemsCategory);

            if (groupCategory == null)
            {
                groupCategory = new Category(Localize.Text(Res.Msg.MSG_GROUP_OF_MENU_CATEGORY_NAME, xGroup.Name, menu.Name))
                {
                    ShowInPos = false
                };

                UnitOfWork.CurrentSession.Save(groupCategory);
            }

            foreach (var productId in xGroup.Products)
            {
                var product = UnitOfWork.CurrentSession.Get<Product>(productId);
                if (product == null)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PRODUCT_IN_MENU, menu.Name, xGroup.Name, productId));
                }

                product.AddCategory(groupCategory);
            }

            return groupCategory;
        }

        /// <summary>
        /// Old groups whose names no longer appear in the model have their categories stamped with
        /// the current time, truncated to seconds.
        /// </summary>
        private static void DeleteUnusedMenuCategories(Menu menu, ProductModel xProduct)
        {
            var deletedGroupsCategories = menu.Groups
                .Where(old => xProduct.MenuGroups.Value.All(@new => @new.Name != old.Name))
                .Select(g => g.ItemsCategory);

            foreach (var category in deletedGroupsCategories)
            {
                category.DeletionDate = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
            }
        }

        /// <summary>
        /// Both ids absent keeps the current options, and only one present throws. Present but null
        /// picks the Null object. For example, order 3 with a null type sets preparation order 3
        /// and PreparationType.Null.
        /// </summary>
        private static void SetPreparationOptions(Product product, ProductModel xProduct, 
            IEnumerable<PreparationType> preparationTypes, IEnumerable<PreparationOrder> preparationOrders)
        {
            if (!xProduct.PreparationOrderId.IsPresent &&
                !xProduct.PreparationTypeId.IsPresent)
            {
                return; // no quiere ninguna de las 2 opciones, nada por hacer aquí
            }

            if (xProduct.PreparationOrderId.IsPresent != xProduct.PreparationTypeId.IsPresent)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PREPARATION_OPTIONS, xProduct.Name));
            }

            var preparationOrder = PreparationOrder.Null;
            var preparationType = PreparationType.Null;

            if (xProduct.PreparationOrderId.HasValue)
            {
                preparationOrder = preparationOrders.FirstOrDefault(x => x.Id == xProduct.PreparationOrderId.Value);
                if (preparationOrder == null)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PREPARATION_ORDER_ID, xProduct.Name, xProduct.PreparationOrderId));
                }
            }

            if (xProduct.PreparationTypeId.HasValue)
            {
                preparationType = preparationTypes.FirstOrDefault(x => x.Id == xProduct.PreparationTypeId.Value);
                if (preparationType == null)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PREPARATION_TYPE_ID, xProduct.Name, xProduct.PreparationTypeId));
                }
            }

            product.PreparationOptions = new PreparationOptions(preparationType, preparationOrder);
        }

        /// <summary>
        /// Sets the first addin role of each base format whose model lists Addins. The first
        /// exception stops the pass with a Failure, and products before it have already been
        /// flushed.
        /// </summary>
        private ImportResult SetProductAddins(IEnumerable<ProductModel> products)
        {
            foreach (var xProduct in products.Where(x => x.Addins.IsPresent).ToArray())
            {
                try
                {
                    var product = UnitOfWork.CurrentSession.Get<SaleFormat>(xProduct.BaseSaleFormatId.IsPresent ? xProduct.BaseSaleFormatId.Value : xProduct.Id);

                    // The addition mode is passed as not found, so UpdateFirstRole falls back to
                    // UseSameAddinForAll.
                    UpdateFirstRole(product, xProduct.MinAddins, xProduct.MaxAddins, GetAddins(xProduct), XOptionalNullable<AddinRoleAdditionMode>.NotFound("AddinAdditionMode"));
                    
                    UnitOfWork.Current.Flush();
                    UnitOfWork.CurrentSession.Evict(product);
                }
                catch (Exception exception)
                {
                    var message = Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_ADDINS_OF_PRODUCT, xProduct.Id, xProduct.Name);
                    logger.Error(message, exception);
                    return ImportResult.Failure(message, exception);
                }
            }

            return ImportResult.Valid();
        }

        /// <summary>
        /// Does the same for additional formats. A failure message names the owning product, not
        /// the format.
        /// </summary>
        private ImportResult SetAdditionalSaleFormatsAddins(IEnumerable<ProductModel> products)
        {
            foreach (var xProduct in products.Where(x => x.AdditionalSaleFormats.IsPresent))
            {
                foreach (var xFormat in xProduct.AdditionalSaleFormats.Value.Where(f => f.Addins.IsPresent))
                {
                    try
                    {
                        var product = UnitOfWork.CurrentSession.Get<SaleFormat>(xFormat.Id);

                        UpdateFirstRole(product, xFormat.MinAddins, xFormat.MaxAddins, GetAddins(xProduct.Name, xFormat), XOptionalNullable<AddinRoleAdditionMode>.NotFound("AddinAdditionMode"));
                        
                        UnitOfWork.Current.Flush();
                        UnitOfWork.CurrentSession.Evict(product);
                    }
                    catch (Exception exception)
                    {
                        var message = Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_ADDINS_OF_PRODUCT, xProduct.Id, xProduct.Name);
                        logger.Error(message, exception);
                        return ImportResult.Failure(message, exception);
                    }
                }
            }

            return ImportResult.Valid();
        }

        /// <summary>
        /// La idea es, si este formato no tiene ningún rol adicional definido,
        /// crearse el primero. Así funcionan mejor las importaciones, que ellas solo
        /// definen la lista de adicionales y no los roles.
        /// Es útil solo para los casos simples en los que el producto solo necesita
        /// poder ofrecer un adicional cuyos precios y stock se encuentran definidos
        /// por los propios formatos adicionales de los adicionales (cuyo único 
        /// addinRole es la base ficticia).
        /// Si el formato ya tenía al menos 1 rol adicional, se dará por hecho que 
        /// esta función deberá modificar el primero de esos roles adicionales con
        /// los datos adicionales de la tabla de adicionales que se ha pasado por parámetro,
        /// de modo que si el cliente quiere cambiar los roles adicionales y usar 
        /// mas de uno, tendrá en su XML los roles adicionales declarados, aparte del
        /// rol addiciona base que en la BBDD estará desde siempre, pues aquí no lo
        /// tocamos.
        /// </summary>
        private void UpdateFirstRole(SaleFormat format, XOptional<int> minAddins, XOptional<int> maxAddins, SaleFormat[] addins, XOptional<AddinRoleAdditionMode> additionMode)
        {
            // Traced cases: with no roles and some addins, a default role with range 0..1 is
            // created and then filled; with roles [A, B] and no addins, the result is [B]; with
            // neither, an empty role list is set.
            var roles = format.GetAddinRoles().ToList();

            if (!roles.Any() && addins.Any())
            {
                roles.Add(
                    new AddinRole(Localize.Text(Res.Msg.MSG_DEFAULT_ADDIN_ROLE_NAME), 0, 1, UsePreparationType.FromMain, new Style(Localize.Text(Res.Msg.MSG_DEFAULT_ADDIN_ROLE_NAME)), addins, AddinRoleAdditionMode.UseSameAddinForAll));
            }

            if (!addins.Any())
            {
                format.SetAddinRoles(roles.Skip(1).ToArray());
                return;
            }

            roles[0].SetAddins(addins);

            // A missing min or max keeps the role's current value. For a newly created role, that
            // means 0 and 1.
            var @min = minAddins.IsPresent ? minAddins.Value : roles[0].Min;
            var @max = maxAddins.IsPresent ? maxAddins.Value : roles[0].Max;
            roles[0].Range(min, max);
            roles[0].SetAdditionMode(additionMode.IsPresent ? additionMode.Value : AddinRoleAdditionMode.UseSameAddinForAll);

            format.SetAddinRoles(roles.ToArray());
        }

        /// <summary>
        /// Replaces all roles of each product's base format. This pass needs no try block, because
        /// UpdateSaleFormatAddinRoles catches its own errors and returns a Failure.
        /// </summary>
        private ImportResult SetProductAddinRoles(IEnumerable<ProductModel> products)
        {
            foreach (var xProduct in products.Where(x => x.AddinRoles.IsPresent).ToArray())
            {
                var product = UnitOfWork.CurrentSession.Get<SaleFormat>(xProduct.BaseSaleFormatId.IsPresent ? xProduct.BaseSaleFormatId.Value : xProduct.Id);

                var result = UpdateSaleFormatAddinRoles(product, xProduct.AddinRoles.Value);
                
                if (!result.Success)
                {
                    return result;
                }
            }

            return ImportResult.Valid();
        }

        /// <summary>
        /// Does the same for additional formats. The catch here covers the format lookup, and the
        /// first failure ends the pass.
        /// </summary>
        private ImportResult SetAdditionalSaleFormatsAddinRoles(IEnumerable<ProductModel> products)
        {
            foreach (var xProduct in products.Where(x => x.AdditionalSaleFormats.IsPresent).ToArray())
            {
                foreach (var xFormat in xProduct.AdditionalSaleFormats.Value.Where(f => f.AddinRoles.IsPresent).ToArray())
                {
                    try
                    {
                        var format = UnitOfWork.CurrentSession.Get<SaleFormat>(xFormat.Id);

                        var result = UpdateSaleFormatAddinRoles(format, xFormat.AddinRoles.Value);

                        if (!result.Success)
                        {
                            return result;
                        }
                    }
                    catch (Exception exception)
                    {
                        var message = Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_ADDIN_ROLES_OF_PRODUCT, xProduct.Id, xProduct.Name);
                        logger.Error(message, exception);
                        return ImportResult.Failure(message, exception);
                    }
                }
            }

            return ImportResult.Valid();
        }

        private static SaleFormat[] GetAddins(string productName, AddinRoleModel model)
        {
            return GetAddins(string.Format("{0}/{1}", productName, model.Name), model.Addins.Value);
        }

        /// <summary>
        /// Every id must load as a SaleFormat or the call throws, naming the label and the id.
        /// Formats that AddinRole.IsValidAddin rejects are dropped without an error, so a list
        /// whose formats are all rejected behaves like an empty one.
        /// </summary>
        private static SaleFormat[] GetAddins(string productName, int[] addinIds)
        {
            return addinIds
                .Select(id =>
                {
                    var format = UnitOfWork.CurrentSession.Get<SaleFormat>(id);
                    if (format == null)
                    {
                        throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_ADDIN_ID, productName, id));
                    }
                    return format;
                })
                .Where(AddinRole.IsValidAddin)
                .ToArray();
        }

        private static SaleFormat[] GetAddins(ProductModel model)
        {
            return GetAddins(model.Name, model.Addins.Value);
        }

        private static SaleFormat[] GetAddins(string productName, SaleFormatModel model)
        {
            return GetAddins(string.Format("{0}/{1}", productName, model.Name), model.Addins.Value);
        }

        /// <summary>
        /// Builds a new role list and replaces all roles of the format. Roles without addins are
        /// skipped. Defaults are min 0, max 1, FromMain, the role name as button text, the default
        /// back colour and UseSameAddinForAll. A DomainException adds its message to the logged
        /// failure text; any other exception does not.
        /// </summary>
        private ImportResult UpdateSaleFormatAddinRoles(SaleFormat sf, AddinRoleModel[] roles)
        {
            try
            {
                var format = UnitOfWork.CurrentSession.Get<SaleFormat>(sf.Id);
                var addinRoles = roles.Where(x => x.Addins.IsPresent && x.Addins.Value.Any()).Select(r => new AddinRole(r.Name,
                    r.MinAddins.IsPresent ? r.MinAddins.Value : 0,
                    r.MaxAddins.IsPresent ? r.MaxAddins.Value : 1,
                    r.UsePreparationType.IsPresent ? r.UsePreparationType.Value : UsePreparationType.FromMain,
                    new Style(r.ButtonText.IsPresent ? r.ButtonText.Value : r.Name, r.Color.IsPresent ? r.Color.Value : Style.DefaultBackColor, Guid.Empty),
                    GetAddins(sf.Name, r), r.AdditionMode.IsPresent ? r.AdditionMode.Value : AddinRoleAdditionMode.UseSameAddinForAll)).ToArray();

                format.SetAddinRoles(addinRoles);
                UnitOfWork.Current.Flush();
                UnitOfWork.CurrentSession.Evict(format);
            }
            catch (DomainException exception)
            {
                var message = Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_ADDIN_ROLES_OF_PRODUCT, sf.Product.Id, sf.ToString()) + ". Error: " + exception.Message;
                logger.Error(message, exception);
                return ImportResult.Failure(message, exception);
            }
            catch (Exception exception)
            {
                var message = Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_ADDIN_ROLES_OF_PRODUCT, sf.Product.Id, sf.ToString());
                logger.Error(message, exception);
                return ImportResult.Failure(message, exception);
            }

            return ImportResult.Valid();
        }
    }
}
