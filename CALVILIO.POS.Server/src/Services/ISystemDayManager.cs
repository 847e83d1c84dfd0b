namespace CALVILIO.POS.Server.Services;

/// <summary>
/// Manages operations on System Days
/// </summary>
public interface ISystemDayManager
{
    /// <summary>
    /// The manager's lifetime is driven from outside through Start and Stop only.
    /// </summary>
    void Start();
    void Stop();
}
