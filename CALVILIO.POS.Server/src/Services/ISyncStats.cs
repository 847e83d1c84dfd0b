namespace CALVILIO.POS.Server.Services;

/// <summary>
/// Provides some statistics about Agora server wroking with the cloud system
/// </summary>
public interface ISyncStats
{
    /// <summary>
    /// Returns statistics as string pairs, the same shape that GetEncryptedInformation accepts.
    /// </summary>
    IEnumerable<KeyValuePair<string, string>> GetAll();
}
