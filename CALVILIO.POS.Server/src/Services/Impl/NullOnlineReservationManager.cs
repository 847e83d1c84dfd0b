/*
 * Satisfies IOnlineReservationManager with no effect: Start, Stop and Awake do nothing.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullOnlineReservationManager : IOnlineReservationManager
    {
        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Awake()
        {
        }
    }
}
