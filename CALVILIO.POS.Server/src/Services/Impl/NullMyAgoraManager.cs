/*
 * Satisfies IMyAgoraManager without any background sending: Start, Awake and Stop do nothing.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullMyAgoraManager : IMyAgoraManager
    {
        public void Start()
        {
        }

        public void Awake()
        {
        }

        public void Stop()
        {
        }
    }
}
