using log4net;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.TBAI.Impl
{
  /// <summary>
  /// Files one invoice with the Gipuzkoa register.
  /// </summary>
  public class GuipuzcoaTicketBAIDataSubmitter : XmlTicketBAIDataSubmitter
  {
    public GuipuzcoaTicketBAIDataSubmitter(ILog log, IObjectPersister<ServerSettings> settingsStore)
      : base(log, settingsStore)
    {
    }
  }
}
