/*
 * Satisfies IEmailingManager with no effect: Start, Awake and Stop do nothing.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullEmailingManager : IEmailingManager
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
