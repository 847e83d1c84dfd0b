/*
 * Connects the sale-center validators to TableLoader. The pattern has no anchors and lists two
 * capitalisations of each name, so any table name containing one of them matches.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SaleCenters
{
    public class SaleCenterLoader : TableLoader<SaleCenterRow>
    {
        public SaleCenterLoader()
            : base(new SaleCenterColumnsValidator(), new SaleCenterRowValidator())
        {
        }

        protected override string TableRegexPattern => "(Centros de Venta|Centros de venta|Sale Centers|Sale centers)";

        protected override SaleCenterRow CreateRow(DataRow row) => new(row);
    }
}
