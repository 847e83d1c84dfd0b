/*
 * Pairs the digital-menu product column and row validators with a table pattern, creating one row
 * validator per loader, and wraps each DataRow in a DigitalMenuProductExtraInfoRow.
 */
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.DigitalMenuItemsProducts
{
    public class DigitalMenuProductInfoLoader:TableLoader<DigitalMenuProductExtraInfoRow>
    {
        public DigitalMenuProductInfoLoader()
            :base(new DigitalMenuProductExtraInfoColumnValidator(), new DigitalMenuProductExtraInfoRowValidator())
        {
        }

        #region Overrides of TableLoader<DigitalMenuProductExtraInfoRow>

        protected override string TableRegexPattern
        {
            // Matches text containing either the English or the Spanish table name.
            get{return "(Digital Menu Product Texts|Textos Productos Carta Digital)";}
        }

        protected override DigitalMenuProductExtraInfoRow CreateRow(DataRow row)
        {
            return new DigitalMenuProductExtraInfoRow(row);
        }

        #endregion
    }
}
