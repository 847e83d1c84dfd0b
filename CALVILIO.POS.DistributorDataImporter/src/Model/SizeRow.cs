/*
 * Exposes the Nombre cell of one size row as text, with RowIndex inherited from Row.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class SizeRow : Row
    {
        public SizeRow(DataRow row)
            : base(row)
        {
        }

        public string Name => row.GetString("Nombre");
    }
}
