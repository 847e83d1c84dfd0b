/*
 * Lifecycle contract for smart menu uploads, with Awake alongside start and stop.
 */
namespace CALVILIO.POS.Server.SmartMenu;

public interface ISmartMenuUploadManager
{
    void Start();
    void Stop();
    void Awake();
}
