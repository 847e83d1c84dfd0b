/*
 * Takes sizing and colour data out of a DataSet. It drops the Size, Color, ProductColor and
 * ProductSize tables, removes sized storage options and barcodes, makes size-and-colour products
 * unsaleable, drops product search summaries and the SizingAndColors module row, and removes one
 * CustomActionButton column. RemoveSizeAndColors fixes the order of these steps, and each one
 * checks its tables first. Sale formats of affected products are kept but switched off, while
 * storage and barcode rows with a size are deleted.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_730_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveShowUrlInEmbeddedViewerFromCustomActionButtons(data);
            RemoveSizeAndColors(data);
        }

        private void RemoveSizeAndColors(DataSet data)
        {
            RemoveSize(data);
            RemoveColor(data);
            RemoveSizeAndColorFromProduct(data);
            RemoveSearchSummariesFromProduct(data);
            RemoveFromRequiredModulesSizeAndColors(data);
        }

        private void RemoveFromRequiredModulesSizeAndColors(DataSet data)
        {
            if (data.Tables.Contains(nameof(RequiredModule)))
            {
                // SingleOrDefault throws InvalidOperationException if more than one row carries
                // the SizingAndColors module and returns null when none does, which the check
                // below handles.
                var row = data.GetRows(nameof(RequiredModule)).SingleOrDefault(x => x.GetString("Module").Equals("SizingAndColors"));
                if (row != null)
                {
                    data.Tables[nameof(RequiredModule)].Rows.Remove(row);
                }
            }
        }

        private void RemoveShowUrlInEmbeddedViewerFromCustomActionButtons(DataSet data)
        {
            if (data.Tables.Contains(nameof(CustomActionButton)))
            {
                data.RemoveColumn(nameof(CustomActionButton), nameof(CustomActionButton.ShowUrlInEmbeddedViewer));
            }
        }

        private void RemoveSearchSummariesFromProduct(DataSet data)
        {
            if (data.Tables.Contains(nameof(Product)))
            {
                data.RemoveColumn(nameof(Product), nameof(Product.BarcodeSummary));
                data.RemoveColumn(nameof(Product), nameof(Product.CategorySummary));
            }
        }

        private void RemoveSizeAndColorFromProduct(DataSet data)
        {
            if (data.Tables.Contains(nameof(Product)))
            {
                // Product ids are gathered before IsSoldBySizeAndColor is dropped further down,
                // since the flag can no longer be read afterwards.
                var productIdsWithSizeAndColor = data.GetRows(nameof(Product))
                    .Where(x => x.GetBool(nameof(Product.IsSoldBySizeAndColor)))
                    .Select(x => x.GetInt(nameof(Product.Id)))
                    .ToArray();

                if (data.Tables.Contains(nameof(SaleFormat)))
                {
                    data.Tables[nameof(SaleFormat)].GetRows()
                        .Where(x => x.GetInt(nameof(SaleFormat.ProductId)).IsIn(productIdsWithSizeAndColor))
                        .Each(row =>
                        {
                            // Matching sale formats stay in the table but are made neither main
                            // nor add-in saleable, and the chained assignment writes false to both
                            // columns.
                            row[nameof(SaleFormat.SaleableAsMain)] = row[nameof(SaleFormat.SaleableAsAddin)] = false;
                        });
                }

                data.RemoveColumn(nameof(Product), nameof(Product.IsSoldBySizeAndColor));
            }

            if (data.Tables.Contains(nameof(ProductColor)))
            {
                data.RemoveTable(nameof(ProductColor));
            }

            if (data.Tables.Contains(nameof(ProductSize)))
            {
                data.RemoveTable(nameof(ProductSize));
            }

            if (data.Tables.Contains(nameof(StorageOptions)))
            {
                // Storage rows with a SizeId are removed, and ToArray collects them first so the
                // row collection is not modified during enumeration.
                data.GetRows(nameof(StorageOptions))
                    .Where(x => x.GetNullableInt(nameof(StorageOptions.SizeId)).HasValue)
                    .ToArray()
                    .Each(data.Tables[nameof(StorageOptions)].Rows.Remove);

                // The primary key is cleared because a DataTable refuses to remove a column that
                // is part of its primary key.
                data.Tables[nameof(StorageOptions)].PrimaryKey = new DataColumn[] { };

                data.RemoveColumn(nameof(StorageOptions), nameof(StorageOptions.SizeId));
                data.RemoveColumn(nameof(StorageOptions), nameof(StorageOptions.ColorId));
                data.RemoveColumn(nameof(StorageOptions), nameof(StorageOptions.Discriminator));

                // The new key spans every remaining column, and setting it throws if any two rows
                // share all of those values.
                data.Tables[nameof(StorageOptions)].PrimaryKey = data.Tables[nameof(StorageOptions)].Columns.Cast<DataColumn>().ToArray();
            }

            if (data.Tables.Contains(nameof(ProductBarcode)))
            {
                // Barcodes tied to a size are deleted the same way before SizeId and ColorId are
                // dropped, and rows with only a ColorId stay.
                data.GetRows(nameof(ProductBarcode))
                    .Where(x => x.GetNullableInt(nameof(ProductBarcode.SizeId)).HasValue)
                    .ToArray()
                    .Each(data.Tables[nameof(ProductBarcode)].Rows.Remove);

                data.RemoveColumn(nameof(ProductBarcode), nameof(ProductBarcode.SizeId));
                data.RemoveColumn(nameof(ProductBarcode), nameof(ProductBarcode.ColorId));
            }
        }

        private void RemoveSize(DataSet data)
        {
            if (data.Tables.Contains(nameof(Size)))
            {
                data.RemoveTable(nameof(Size));
            }
        }

        private void RemoveColor(DataSet data)
        {
            if (data.Tables.Contains(nameof(Color)))
            {
                data.RemoveTable(nameof(Color));
            }
        }
    }
}
