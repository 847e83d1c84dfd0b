/*
 * Wraps a sold add-in for printing, exposing its sale format id and a caller-supplied name, plus
 * VAT code and price text that become empty strings when the matching flag passed to the
 * constructor is off.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class AddinPrintData {
        private readonly SoldProduct addin;
        private readonly bool showVatCode;
        private readonly string productName;
        private readonly bool showPriceInformation;

        public AddinPrintData(SoldProduct addin, bool showVatCode, string productName, bool showPriceInformation) {
            this.addin            = addin;
            this.showVatCode      = showVatCode;
            this.productName      = productName;
            this.showPriceInformation = showPriceInformation;
        }

        public int SaleFormatId => addin.SaleFormatId;

        public string ProductName => productName;
        
        /// <summary>
        /// Gives an empty string, not null, when VAT codes are hidden.
        /// </summary>
        public string VatCode => showVatCode ? TaxAmountPrintData.GetVatCode(addin.VatId) : "";

        public string Price => showPriceInformation ? Currency.ToCurrencyNoSymbolString(addin.Price): "";
    
    }
}
