/*
 * Reads one unit-of-measure row. A blank Factor de Conversión makes UnitFactor null and so marks
 * the row as a base unit, while any factor marks a derived unit.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class SystemOfMeasurementRow : Row
    {
        public SystemOfMeasurementRow(System.Data.DataRow row) : base(row)
        { }

        public string Name => row.GetString("Nombre");
        public string Unit => row.GetString("Unidad");
        public decimal? UnitFactor => row.GetNullableDecimal("Factor de Conversión", 3);
        public bool IsBaseUnit => !UnitFactor.HasValue;
    }
}
