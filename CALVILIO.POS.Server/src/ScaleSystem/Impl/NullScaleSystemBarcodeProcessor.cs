/*
 * Implements the barcode processor with no effect. Process returns an empty array and reports the
 * ticket as not already read, and GetProduct returns null.
 */
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Server.ScaleSystem;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.ScaleSystem.Impl {
    public class NullScaleSystemBarcodeProcessor : IScaleSystemBarcodeProcessor {
        public QuantifiedPricedProduct[] Process(string barcodeText, int priceListId, out bool ticketWasAlreadyRead) {
            ticketWasAlreadyRead = false;
            return new QuantifiedPricedProduct[0];
        }

        public QuantifiedPricedProduct GetProduct(IProductLookUpInfo lookUpInfo, int ticketId, bool useScalePrice) {
            return null;
        }
    }
}
