namespace CALVILIO.POS.Server.Services;

/// <summary>
/// Manages the communication of agora with the cloud system. This includes:
/// - Updating stock
/// - Update tables status
/// - Interacting with online orders
/// </summary>
public interface IUploadDataManager
{
    void Start();
    /// <summary>
    /// Awake is an operation distinct from Start, so it can be called on a manager that is already
    /// running.
    /// </summary>
    void Awake();
    void Stop();
}
