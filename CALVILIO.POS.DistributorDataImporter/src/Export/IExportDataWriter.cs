/*
 * Defines a contract for producing exported data as one byte array.
 */
namespace CALVILIO.POS.DistributorDataImporter.Export;

public interface IExportDataWriter
{
    byte[] ExportToBytes();
}
