namespace CALVILIO.POS.Server.Services;

/// <summary>
/// We need to reload the license in certain scenarios.
/// For example, if the Server in the cloud (AgoraMP) has been initialised those last because AgoraServer was down.
/// This service manages this operation.
/// </summary>
public interface ISubscriptionLicenseManager
{
    /// <summary>
    /// Start and Stop bound the period during which the license reload scenario above is handled.
    /// </summary>
    void Start();
    void Stop();
}
