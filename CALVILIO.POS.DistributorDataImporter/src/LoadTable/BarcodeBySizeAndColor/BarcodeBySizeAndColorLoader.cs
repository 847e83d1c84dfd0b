/*
 * Pairs the barcode column and row validators with a table pattern, creating one row validator per
 * loader, and wraps each DataRow in a BarcodeBySizeAndColorRow.
 */
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.BarcodeBySizeAndColor
{
    public class BarcodeBySizeAndColorLoader:TableLoader<BarcodeBySizeAndColorRow>
    {
        public BarcodeBySizeAndColorLoader()
            :base(new BarcodeBySizeAndColorColumnsValidator(), new BarcodeBySizeAndColorRowValidator())
        {
        }

        #region Overrides of TableLoader<BarcodeBySizeAndColorRow>

        protected override string TableRegexPattern
        {
            // Matches 'cod' or 'cód', then later 'talla', then later 'color'.
            get{return "c[oó]d.*talla.*color";}
        }

        protected override BarcodeBySizeAndColorRow CreateRow(DataRow row)
        {
            return new BarcodeBySizeAndColorRow(row);
        }

        #endregion
    }
}
