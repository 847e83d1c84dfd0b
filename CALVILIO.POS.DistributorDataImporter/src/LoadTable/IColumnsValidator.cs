/*
 * Defines a contract that checks a table's columns, appending messages to the given error list and
 * returning a bool.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable;

public interface IColumnsValidator<in T>
{
    bool Validate(System.Data.DataTable table, List<string> errors);
}
