/*
 * Builds StorageAndBarcodeSettings for a product from new barcodes and storage options; the
 * size-and-color variant also takes new sizes and colors, and Create lets storage options default
 * to null.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Services;

public interface IStorageAndBarcodeSettingsFactory
{
    StorageAndBarcodeSettings CreateForSizeAndColor(ProductBase product, Size[] newSizes, Color[] newColors, ProductBarcode[] newBarcodes, StorageOptions[] newStorageOptions);

    StorageAndBarcodeSettings Create(ProductBase product, ProductBarcode[] newBarcodes, StorageOptions[] newStorageOptions = null);
}
