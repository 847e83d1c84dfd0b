/*
 * Contract that turns a sequence of string key/value statistics into a single string result.
 */
namespace CALVILIO.POS.Server.Services;

public interface ISyncStatusInformationProvider
{
    string GetEncryptedInformation(IEnumerable<KeyValuePair<string, string>> stats);
}
