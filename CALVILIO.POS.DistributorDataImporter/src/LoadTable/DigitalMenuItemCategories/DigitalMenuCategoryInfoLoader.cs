/*
 * Pairs the digital-menu category column and row validators with a table pattern, creating one row
 * validator per loader, and wraps each DataRow in a DigitalMenuCategoryExtraInfoRow.
 */
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.DigitalMenuItemCategories
{
    public class DigitalMenuCategoryInfoLoader:TableLoader<DigitalMenuCategoryExtraInfoRow>
    {
        public DigitalMenuCategoryInfoLoader()
            : base(new DigitalMenuCategoryExtraInfoColumnValidator(), new DigitalMenuCategoryExtraInfoRowValidator())
        {
        }

        #region Overrides of TableLoader<DigitalMenuCategoryExtraInfoRow>

        protected override string TableRegexPattern
        {
            // Matches text containing either the English or the Spanish table name.
            get{return "(Digital Menu Category Texts|Textos Categorías Carta Digital)";}
        }

        protected override DigitalMenuCategoryExtraInfoRow CreateRow(DataRow row)
        {
            return new DigitalMenuCategoryExtraInfoRow(row);
        }

        #endregion

    }
}
