/*
 * Pairs the customer column and row validators with a pattern matching text that contains 'client'
 * or 'customer', creating one row validator per loader, and wraps each DataRow in a CustomerRow.
 */
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Customers
{
    public class CustomerLoader : TableLoader<CustomerRow>
    {
        public CustomerLoader()
            : base(new CustomerColumnsValidator(), new CustomerRowValidator())
        {
        }

        #region Overrides of TableLoader<CustomerRow>

        protected override string TableRegexPattern
        {
            get { return "(client|customer)"; }
        }

        protected override CustomerRow CreateRow(DataRow row)
        {
            return new CustomerRow(row);
        }

        #endregion
    }
}
