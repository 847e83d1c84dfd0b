
/*
 * Implements ITicketBAISystemManager with Start and Stop methods that do nothing.
 */
namespace CALVILIO.POS.Server.TBAI.Impl
{
  public class NullTicketBAISystemManager : ITicketBAISystemManager
  {
    public void Start()
    {
    }

    public void Stop()
    {
    }
  }
}
