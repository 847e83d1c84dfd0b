/*
 * Holds the sheet name and headers for the same strings SystemOfMeasurementExporter uses for its
 * table and columns.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class SystemOfMeasurementColumn
{
    public const string TABLE_NAME = "Unidades de Medida";

    public const string NAME = "Nombre";
    public const string UNIT = "Unidad";
    public const string UNIT_FACTOR = "Factor de Conversión";
}
