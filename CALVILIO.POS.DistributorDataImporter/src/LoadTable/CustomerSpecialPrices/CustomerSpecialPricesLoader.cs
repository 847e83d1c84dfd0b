/*
 * Pairs the special-price column and row validators with a table pattern, creating one row
 * validator per loader, and wraps each DataRow in a CustomerSpecialPriceRow.
 */
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.CustomerSpecialPrices
{
    public class CustomerSpecialPricesLoader:TableLoader<CustomerSpecialPriceRow>
    {
        public CustomerSpecialPricesLoader()
            :base(new CustomerSpecialPricesColumnsValidator(), new CustomerSpecialPricesRowValidator())
        {
        }

        #region Overrides of TableLoader<CustomerSpecialPriceRow>

        protected override string TableRegexPattern
        {
            // Matches 'prec' followed anywhere later by 'especial'; the trailing '.*' adds
            // nothing.
            get { return "prec.*especial.*"; }
        }

        protected override CustomerSpecialPriceRow CreateRow(DataRow row)
        {
            return new CustomerSpecialPriceRow(row);
        }

        #endregion

    }
}
