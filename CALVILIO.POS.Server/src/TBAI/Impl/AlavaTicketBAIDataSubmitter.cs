using log4net;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.TBAI.Impl
{
  /// <summary>
  /// Files one invoice with the Araba register.
  /// </summary>
  public class AlavaTicketBAIDataSubmitter : XmlTicketBAIDataSubmitter
  {
    public AlavaTicketBAIDataSubmitter(ILog log, IObjectPersister<ServerSettings> settingsStore)
      : base(log, settingsStore)
    {
    }
  }
}
