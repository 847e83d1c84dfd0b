/*
 * Defines a contract for importing loaded data while reporting progress to a shared tracker.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public interface IImporter
{
    void Import(DataToImport data, GlobalProgressTracker tracker);
}
