/*
 * Brings one imported product row into a sale format and, when that format is the base one, into
 * its product. UpdateSaleFormat sets format-level data from any row, hands base rows to
 * UpdateProduct, and sets prices last through SetPrice. UpdateProduct fills the product's fields,
 * then calls SetStorageAndBarcodes and SyncDataSheet. Cell values for VAT, units, sizes, colours
 * and preparation entries are resolved against the lists the caller passes down. The importer's
 * helpers and factories, held in fields, do the image, allergen, cost price and storage work.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
    public partial class ProductImporter
    {
        /// <summary>
        /// Applies one product row to its sale format. Format data (ratio, button, image,
        /// preparation times and texts, prices) comes from every row; product data only from the
        /// base format's row, the only one the row validator lets carry it. Empty cells keep the
        /// current value.
        /// </summary>
        private void UpdateSaleFormat(
            SaleFormat saleFormat,
            Family family,
            Category[] categories,
            Allergen[] allergens,
            ProductTag[] tags,
            ProductRow item,
            IEnumerable<Vat> vats,
            ICollection<PreparationType> preparationTypes,
            ICollection<PreparationOrder> preparationOrders,
            IEnumerable<PriceList> priceLists,
            IEnumerable<SystemOfMeasurement> systems,
            Size[] sizes,
            Color[] colors)
        {
            // A base format's ratio is not taken from the row; only the other formats get
            // FormatRatio.
            if (!saleFormat.IsBase)
            {
                saleFormat.SetRatio(item.FormatRatio);
            }

            // Unlike the guarded fields below, text and back colour take the row's values with no
            // presence check.
            saleFormat.Style.Text = item.StyleText;
            saleFormat.Style.BackColor = item.Color;
            if (item.HasImage)
            {
                this.imageImporter.SetImage(saleFormat.Style, item.ImageFile);
            }

            if (item.HasPreparationTimes)
            {
                saleFormat.SetPreparationTime(item.PreparationTimeInMinutes, item.PreparationTimeWarningMinutes);
            }

            // Both texts are set together, so a row with only one of the two columns changes
            // neither.
            if (item.HasDocumentText && item.HasPreparationText)
            {
                saleFormat.SetPresentationText(item.DocumentText, item.PreparationText);
            }

            if (saleFormat.IsBase)
            {
                UpdateProduct(saleFormat, family, categories, allergens, tags, item, vats, preparationTypes, preparationOrders, systems, sizes, colors);
            }

            // Prices go last, because they take the format's cost price as reference.
            SetPrice(priceLists, saleFormat, item);
        }

        private void UpdateProduct(
            SaleFormat saleFormat,
            Family family,
            Category[] categories,
            Allergen[] allergens,
            ProductTag[] tags,
            ProductRow item,
            IEnumerable<Vat> vats,
            ICollection<PreparationType> preparationTypes,
            ICollection<PreparationOrder> preparationOrders,
            IEnumerable<SystemOfMeasurement> systems,
            Size[] sizes,
            Color[] colors)
        {
            ProductBase product = saleFormat.Product;

            // A missing family becomes Family.Null, so Family is never left null.
            product.Family = family ?? Family.Null;
            product.SetCategories(categories);
            product.UpdateAllergens(allergens, this.allergensUpdater);
            product.SetTags(tags);

            // A null percentage is an empty cell and keeps the current VAT.
            if (item.VatPercentage != null)
            {
                product.Vat = GetVat(item.ProductName, item.VatPercentage, vats);
            }

            if (item.HasPLU)
            {
                product.PriceLookUpCode = item.PLU;
            }

            // Null keeps the current mode; true gives Yes and false gives No.
            if (item.HasStockControl.HasValue)
            {
                product.StockControlMode = item.HasStockControl.Value ? StockControlMode.Yes : StockControlMode.No;
            }

            if (item.IsSoldByWeight.HasValue)
            {
                product.IsSoldByWeight = item.IsSoldByWeight.Value;
            }

            // With these columns present, the origin is always recomputed. Purchase VAT and
            // purchase unit change only where their own cells are filled.
            if (item.HasPurchaseOptionsColumns)
            {
                product.Origin = GetProductOrigin(saleFormat, item);
                if (item.HasPurchaseVatPercentage)
                {
                    product.PurchaseVat = GetVat(item.ProductName, item.PurchaseVatPercentage, vats);
                }
                if (item.HasPurchaseUnit)
                {
                    product.PurchaseUnit = GetUnit(item.ProductName, item.PurchaseUnit, systems);
                }
            }

            // Only a Product has a stock unit; other ProductBase kinds skip this cell.
            if (item.HasStockUnit && product is Product stockedProduct)
            {
                stockedProduct.StockUnit = GetUnit(item.ProductName, item.StockUnit, systems);
            }

            // Type and order are replaced together, as one new PreparationOptions.
            if (item.HasPreparationOptionsColumns)
            {
                product.PreparationOptions = new PreparationOptions(
                    GetOrCreatePreparationType(item.PreparationType, preparationTypes),
                    GetOrCreatePreparationOrder(item.PreparationOrder, preparationOrders));
            }

            // Runs before SetPrice in UpdateSaleFormat, so the prices of a base row are set
            // against the new cost.
            if (item.CostPrice != null)
            {
                product.UpdateCostPrice(this.costPriceCalculatorFactory.CreateGlobal(item.CostPrice.Value));
            }

            SetStorageAndBarcodes(saleFormat, item, sizes, colors);
            SyncDataSheet(item, product);
        }

        /// <summary>
        /// The row's barcodes replace the regular ones, and its sizes and colours those of the
        /// product. Barcodes and storage options by size and colour (imported later from their own
        /// sheet) are kept while their size and colour remain.
        /// </summary>
        private void SetStorageAndBarcodes(SaleFormat saleFormat, ProductRow item, Size[] sizes, Color[] colors)
        {
            ProductBase product = saleFormat.Product;

            // Without size-and-colour columns, the product's current sizes and colours stay.
            Size[] newSizes = item.HasSizeAndColor ? item.Sizes.Select(x => GetSize(saleFormat, x, sizes)).ToArray() : product.Sizes;
            Color[] newColors = item.HasSizeAndColor ? item.Colors.Select(x => GetColor(saleFormat, x, colors)).ToArray() : product.Colors;
            // Needs at least one size and one colour. For example, 3 sizes and no colours give
            // false, and the plain settings are used.
            bool bySizeAndColor = newSizes.Any() && newColors.Any();

            IEnumerable<ProductBarcode> regularBarcodes = item.HasBarcodes
                ? item.ProductBarcodes.Select(x => new ProductBarcode(x))
                : product.GetRegularBarcodes();
            // A size-and-colour barcode survives only while both its size and its colour remain.
            // For example, a barcode for size M in red is dropped when red leaves the colours.
            ProductBarcode[] barcodes = regularBarcodes
                .Concat(product.GetSizingAndColorBarcodes().Where(x => newSizes.Contains(x.Size) && newColors.Contains(x.Color)))
                .ToArray();
            // In size-and-colour mode, options are kept only if their size and colour remain.
            // Otherwise, only options with no size and colour are kept.
            StorageOptions[] storageOptions = product.GetDefinedStorageOptions()
                .Where(x => bySizeAndColor ? x.HasSizeAndColor && newSizes.Contains(x.Size) && newColors.Contains(x.Color) : !x.HasSizeAndColor)
                .ToArray();

            product.SetStorageAndBarcodeSettings(bySizeAndColor
                ? this.storageAndBarcodeSettingsFactory.CreateForSizeAndColor(product, newSizes, newColors, barcodes, storageOptions)
                : this.storageAndBarcodeSettingsFactory.Create(product, barcodes, storageOptions));
        }
    }
}
