/*
 * Validates a proposed set of sizes, colors, barcodes and storage options for a product and, if
 * every check passes, wraps them in a StorageAndBarcodeSettings. The two public entry points
 * choose the mode. One switches a product to size-and-color control and the other switches it off,
 * and each refuses the switch when the DAO reports stock movements recorded under the opposite
 * mode. Both feed a private Create that runs the movement, storage and barcode checks in a fixed
 * order. Each check throws a DomainException with a localized message at the first rule it finds
 * broken.
 */
#nullable disable
#pragma warning disable 1591

using System;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class StorageAndBarcodeSettingsFactory : IStorageAndBarcodeSettingsFactory
    {

        /// <summary>
        /// Used only for read-only questions about whether movements exist; it is assigned once, in
        /// the constructor.
        /// </summary>
        readonly ISizeAndColorDAO dao;
        public StorageAndBarcodeSettingsFactory(ISizeAndColorDAO dao)
        {
            this.dao = dao;
        }

        public StorageAndBarcodeSettings CreateForSizeAndColor(
            ProductBase product,
            Size[] newSizes,
            Color[] newColors,
            ProductBarcode[] newBarcodes,
            StorageOptions[] newStorageOptions)
        {
            // Both preconditions are checked before any DAO lookup, so the size-and-color mode is
            // never built from empty size or color lists.
            Check.Require(newSizes.Any(), "Debe haber como mínimo una talla disponible para el producto {0}".F(product.Name));
            Check.Require(newColors.Any(), "Debe haber como mínimo un color para el producto {0}".F(product.Name));

            // A product with Id 0 or below skips the lookup. A product already sold by size and
            // color also skips it, because only the switch into this mode needs the check.
            if (product.Id > 0 && !product.IsSoldBySizeAndColor && this.dao.ExistAnyMovementWithoutSizeAndColor(product.Id))
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_HAS_MOVEMENTS_WITHOUT_SIZE_AND_COLOR_CONTROL,
                        product.Name));
            }

            // The true flag is stored on the settings as the size-and-color mode.
            return Create(product, newSizes, newColors, newBarcodes, newStorageOptions, true);
        }

        public StorageAndBarcodeSettings Create(
            ProductBase product,
            ProductBarcode[] newBarcodes,
            StorageOptions[] newStorageOptions = null)
        {
            // This is the mirror of the check in CreateForSizeAndColor: leaving size-and-color
            // control is refused when movements were recorded with sizes and colors.
            if (product.Id > 0 && product.IsSoldBySizeAndColor && this.dao.ExistAnyMovementWithSizeAndColor(product.Id))
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_HAS_MOVEMENTS_WITH_SIZE_AND_COLOR_CONTROL,
                        product.Name));
            }

            // Passing empty size and color arrays makes every current size and color of the
            // product count as removed, so each one is checked for movements. It also means any
            // non-regular barcode or any storage option with a size and color fails the existence
            // checks below. A null storage list is replaced by an empty array so those checks can
            // enumerate it.
            return Create(product, Array.Empty<Size>(), Array.Empty<Color>(), newBarcodes,
                newStorageOptions ?? Array.Empty<StorageOptions>(), false);
        }

        StorageAndBarcodeSettings Create(
            ProductBase product,
            Size[] newSizes,
            Color[] newColors,
            ProductBarcode[] newBarcodes,
            StorageOptions[] newStorageOptions,
            bool isSoldBySizeAndColor)
        {
            // The movement check runs first and is the only one that hits the DAO. Storage options
            // are checked before barcodes, so when both are wrong only the storage error is
            // reported.
            CheckDeletedSizesAndColors(product, newSizes, newColors);
            CheckStorageOptions(product, newSizes, newColors, newStorageOptions);
            CheckBarcodes(product, newSizes, newColors, newBarcodes);

            return new StorageAndBarcodeSettings(newSizes, newColors, newStorageOptions, newBarcodes, isSoldBySizeAndColor);
        }

        /// <summary>
        /// Duplicate barcode values are checked across all barcodes, regular ones included. For
        /// example, values A, B, A give a message listing A. The size, color and combination checks
        /// apply only to non-regular barcodes.
        /// </summary>
        void CheckBarcodes(ProductBase product, Size[] newSizes, Color[] newColors, ProductBarcode[] newBarcodes)
        {
            // Verificar barcodes repetidos
            var repeatedBarcodes = newBarcodes.GroupBy(x => x.Value).Where(x => x.Count() > 1).Select(x => x.Key).ToArray();
            if (repeatedBarcodes.Any())
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_BARCODES_MUST_BE_UNIQUES,
                        string.Join(", ", repeatedBarcodes)));
            }

            // Verificar que no queden colores asociados a códigos de barra
            var deletedColors = newBarcodes.Where(x => !x.IsRegular)
                                           .Where(barcode => !barcode.Color.Id.IsIn(newColors.Select(x => x.Id).ToArray()))
                                           .Select(barcode => barcode.Color.Name).ToArray();
            // Colors are matched by Id, and the message shows names. A missing color is listed
            // once for each barcode that uses it, because the names are not de-duplicated.
            if (deletedColors.Any())
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_COLOR_MUST_EXIST,
                        string.Join(", ", deletedColors), product.Name));
            }

            // Verificar que no queden tallas asociadas a códigos de barra
            var deletedSizes = newBarcodes.Where(x => !x.IsRegular)
                                          .Where(barcode => !barcode.Size.Id.IsIn(newSizes.Select(x => x.Id).ToArray()))
                                          .Select(barcode => barcode.Size.Name).ToArray();
            if (deletedSizes.Any())
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_SIZE_MUST_EXIST,
                        string.Join(", ", deletedSizes), product.Name));
            }

            // Verificar combinaciones repetidas de colores y tallas
            var repeatedSizeAndColors = newBarcodes.Where(x => !x.IsRegular)
                                                   .GroupBy(x => new { x.Color, x.Size })
                                                   .Where(x => x.Count() > 1)
                                                   .Select(x => x.Key).ToArray();
            if (repeatedSizeAndColors.Any())
            {
                // Each repeated size-and-color pair becomes its own localized line, and the lines
                // are joined with CRLF into a single exception.
                var sizeAndColors = repeatedSizeAndColors.Select(x => Localize.Text(
                        Res.Msg.MSG_PRODUCT_BARCODES_MUST_BE_UNIQUES_FOR_THE_SAME_SIZE_AND_COLOR,
                        x.Size.Name,
                        x.Color.Name));
                throw new DomainException(string.Join("\r\n", sizeAndColors));
            }
        }

        /// <summary>
        /// Except compares the product's current sizes and colors with the new arrays and also
        /// collapses duplicates. The DAO is queried once per removed item, and only removed items
        /// with movements block the change. For example, current S, M, L and new S, M leave L; if L
        /// has movements, the message names L. Sizes are checked before colors.
        /// </summary>
        void CheckDeletedSizesAndColors(ProductBase product, Size[] newSizes, Color[] newColors)
        {
            // Verificar que no se quiten talles que que tienen relación con movimientos
            var deletedSizes = product.Sizes.Except(newSizes).ToArray()
                                             .Where(s => this.dao.ExistAnySizeMovement(product.Id, s.Id)).ToArray()
                                             .Select(x => x.Name).ToArray();
            if (deletedSizes.Any())
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_CANNOT_DELETE_SIZES_FROM_PRODUCT,
                        string.Join(", ", deletedSizes),
                        product.Name));
            }

            // Verificar que no se quiten colores que tienen relación con movimientos
            var deletedColors = product.Colors.Except(newColors).ToArray()
                                                .Where(c => this.dao.ExistAnyColorMovement(product.Id, c.Id)).ToArray()
                                                .Select(x => x.Name).ToArray();
            if (deletedColors.Any())
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_CANNOT_DELETE_COLORS_FROM_PRODUCT,
                        string.Join(", ", deletedColors),
                        product.Name));
            }

        }

        static void CheckStorageOptions(
            ProductBase product,
            Size[] newSizes,
            Color[] newColors,
            StorageOptions[] newStorageOptions)
        {
            // The single-location rule runs first and groups all options, with or without size and
            // color.
            AssertThereIsOnlyOneLocationPerWarehouse(newStorageOptions);

            // Verificar que no hay dos referencias a la misma cantidad
            var repeatedStockRanges = newStorageOptions.Where(x => !x.HasSizeAndColor)
                .GroupBy(x => new { x.Warehouse })
                .Where(x => x.Count() > 1)
                .Select(x => x.Key.Warehouse.Name).ToArray();
            // Among options without size and color, a warehouse may appear only once. Each
            // warehouse that appears twice or more is named once in the message.
            if (repeatedStockRanges.Any())
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_STOCK_RANGE_CANNOT_BE_SET_TWICE,
                        string.Join(", ", repeatedStockRanges)));
            }

            // Verificar que no queden colores asociados a ubicaciones por catnidad
            var deletedColors = newStorageOptions.Where(x => x.HasSizeAndColor)
                                                 .Where(storageOption => !storageOption.Color.Id.IsIn(newColors.Select(x => x.Id).ToArray()))
                                                 .Select(storageOption => storageOption.Color.Name).ToArray();
            // As with barcodes, colors are compared by Id against the new color list, and a name
            // repeats once for each option that references it.
            if (deletedColors.Any())
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_COLOR_MUST_EXIST,
                        string.Join(", ", deletedColors),
                        product.Name));
            }

            // Verificar que no queden tallas asociadas a ubicaciones por catnidad
            var deletedSizes = newStorageOptions.Where(x => x.HasSizeAndColor)
                                                .Where(storageOption => !storageOption.Size.Id.IsIn(newSizes.Select(x => x.Id).ToArray()))
                                                .Select(storageOption => storageOption.Size.Name).ToArray();
            if (deletedSizes.Any())
            {
                throw new DomainException(
                    Localize.Text(
                        Res.Msg.MSG_PRODUCT_SIZE_MUST_EXIST,
                        string.Join(", ", deletedSizes),
                        product.Name));
            }

            // Verificar combinaciones repetidas de colores y tallas
            var repeatedSizeAndColors = newStorageOptions.Where(x => x.HasSizeAndColor)
                                                   .GroupBy(x => new { x.Warehouse, x.Color, x.Size })
                                                   .Where(x => x.Count() > 1)
                                                   .Select(x => x.Key).ToArray();
            // Options with a size and color must be unique per warehouse, size and color, so the
            // same pair in two different warehouses is allowed. The message names only the size
            // and color, not the warehouse.
            if (repeatedSizeAndColors.Any())
            {
                var sizeAndColors = repeatedSizeAndColors.Select(x => Localize.Text(
                        Res.Msg.MSG_STOCK_RANGE_CANNOT_BE_SET_TWICE_FOR_THE_SAME_SIZE_AND_COLOR,
                        x.Size.Name,
                        x.Color.Name));
                throw new DomainException(string.Join("\r\n", sizeAndColors));
            }
        }

        /// <summary>
        /// Options are grouped by warehouse, and the distinct Location values in each group are
        /// counted. For example, one warehouse with locations L1, L1, L2 has two distinct values,
        /// so it throws. The first offending group found stops the loop, so only that warehouse is
        /// named.
        /// </summary>
        static void AssertThereIsOnlyOneLocationPerWarehouse(StorageOptions[] ranges)
        {
            foreach (var group in ranges.GroupBy(x => x.Warehouse))
            {
                if (group.Select(x => x.Location).Distinct().Count() > 1)
                {
                    throw new DomainException(
                        Localize.Text(
                            Res.Msg.MSG_PRODUCT_CAN_ONLY_HAVE_ONE_LOCATION_IN_WAREHOUSE,
                            group.Key.Name));
                }
            }
        }

    }
}
