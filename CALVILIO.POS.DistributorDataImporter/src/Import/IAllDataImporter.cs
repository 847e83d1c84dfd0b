/*
 * Defines a contract for importing a whole loaded data set while reporting overall progress.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public interface IAllDataImporter
{
    void Import(DataToImport data, GlobalProgressTracker tracker);
}
