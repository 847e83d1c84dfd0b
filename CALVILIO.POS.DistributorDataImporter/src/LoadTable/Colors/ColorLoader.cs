/*
 * Pairs the color column and row validators with a pattern matching text that contains 'Colores',
 * creating one row validator per loader, and wraps each DataRow in a ColorRow.
 */
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Colors
{
    public class ColorLoader : TableLoader<ColorRow>
    {
        public ColorLoader()
            : base(new ColorColumnValidator(), new ColorRowValidator())
        {
        }
        #region Overrides of TableLoader<ColorRow>

        protected override string TableRegexPattern
        {
            get{return "(Colores)";}
        }

        protected override ColorRow CreateRow(DataRow row)
        {
            return new ColorRow(row);
        }

        #endregion
    }

}
