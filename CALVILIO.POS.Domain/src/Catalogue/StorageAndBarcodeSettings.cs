/*
 * Groups a product's sizes, colors, storage options and barcodes together with the flag for
 * selling by size and color. The arrays are stored and returned as given, with no copies and no
 * null checks, so changes a caller makes to their elements are visible here.
 */
namespace CALVILIO.POS.Domain.Catalogue
{
    public class StorageAndBarcodeSettings
    {
        private readonly Size[] sizes;
        private readonly Color[] colors;
        private readonly StorageOptions[] storageOptions;
        private readonly ProductBarcode[] barcodes;
        private readonly bool isSoldBySizeAndColor;

        public StorageAndBarcodeSettings(Size[] sizes, Color[] colors, StorageOptions[] storageOptions, ProductBarcode[] barcodes, bool isSoldBySizeAndColor)
        {
            this.sizes = sizes;
            this.colors = colors;
            this.storageOptions = storageOptions;
            this.barcodes = barcodes;
            this.isSoldBySizeAndColor = isSoldBySizeAndColor;
        }

        public Size[] Sizes => sizes;
        public Color[] Colors => colors;
        public StorageOptions[] StorageOptions => storageOptions;
        public ProductBarcode[] Barcodes => barcodes;
        public bool IsSoldBySizeAndColor => isSoldBySizeAndColor;
    }
}
