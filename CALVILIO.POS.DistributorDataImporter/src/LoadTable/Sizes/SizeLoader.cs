/*
 * Connects the size validators to TableLoader, and each DataRow becomes a SizeRow. The pattern is
 * unanchored, so any table name containing Tallas in any case is accepted, such as Lista de
 * tallas.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Sizes
{
    public class SizeLoader : TableLoader<SizeRow>
    {
        public SizeLoader()
            : base(new SizeColumnValidator(), new SizeRowValidator())
        {
        }

        protected override string TableRegexPattern
        {
            get { return "(Tallas)"; }
        }

        protected override SizeRow CreateRow(DataRow row)
        {
            return new SizeRow(row);
        }
    }
}
