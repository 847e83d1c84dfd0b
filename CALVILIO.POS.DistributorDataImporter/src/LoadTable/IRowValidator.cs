/*
 * Defines a contract that validates one row of type T, adding messages to a shared error list.
 */
namespace CALVILIO.POS.DistributorDataImporter.LoadTable;

public interface IRowValidator<in T>
{
    bool Validate(T row, List<string> allErrors);
}
