/*
 * Defines a contract that turns raw Excel file bytes into the data to import.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public interface IImportDataLoader
{
    DataToImport Load(byte[] excelContent);
}
