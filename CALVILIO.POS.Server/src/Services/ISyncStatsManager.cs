namespace CALVILIO.POS.Server.Services;

/// <summary>
/// Manages the updating of statistics about Agora working with cloud system
/// </summary>
public interface ISyncStatsManager
{
    /// <summary>
    /// The manager's lifetime is driven from outside through Start and Stop only.
    /// </summary>
    void Start();
    void Stop();
}
