/*
 * Connects the unit-of-measure validators to TableLoader. The unanchored pattern accepts any name
 * with uni followed later by medida or measurement, in any case, such as Unidades de medida or
 * Units of measurement.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SystemOfMeasurements
{
    public class SystemOfMeasurementLoader : TableLoader<SystemOfMeasurementRow>
    {
        public SystemOfMeasurementLoader()
            : base(new SystemOfMeasurementColumnsValidator(), new SystemOfMeasurementRowValidator())
        {
        }

        protected override string TableRegexPattern
        {
            get { return "(uni.*medida)|(uni.*measurement)"; }
        }

        protected override SystemOfMeasurementRow CreateRow(DataRow row)
        {
            return new SystemOfMeasurementRow(row);
        }
    }
}
