/*
 * Picks the TicketBAI data submitter for a fiscal region by resolving an ITicketBAIDataSubmitter
 * from the Castle kernel. The component name it asks for equals the region's enum member name.
 * Only Vizcaya, Alava and Guipuzcoa are mapped, and any other value throws ArgumentException.
 */
using System;
using Castle.MicroKernel;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.TBAI.Impl
{
  public class TicketBAIDataSubmitterFactory : ITicketBAIDataSubmitterFactory
  {
    private readonly IKernel kernel;

    public TicketBAIDataSubmitterFactory(IKernel kernel)
    {
      this.kernel = kernel;
    }

    public ITicketBAIDataSubmitter Create(TicketBAIFiscalRegion region)
    {
      switch (region)
      {
        case (TicketBAIFiscalRegion.Vizcaya):
          // Enum.GetName yields "Vizcaya" here, so the submitter must be registered in the kernel
          // under exactly that name.
          return kernel.Resolve<ITicketBAIDataSubmitter>(Enum.GetName(typeof(TicketBAIFiscalRegion), TicketBAIFiscalRegion.Vizcaya));

        case (TicketBAIFiscalRegion.Alava):
          return kernel.Resolve<ITicketBAIDataSubmitter>(Enum.GetName(typeof(TicketBAIFiscalRegion), TicketBAIFiscalRegion.Alava));

        case (TicketBAIFiscalRegion.Guipuzcoa):
          return kernel.Resolve<ITicketBAIDataSubmitter>(Enum.GetName(typeof(TicketBAIFiscalRegion), TicketBAIFiscalRegion.Guipuzcoa));

        default:
          throw new ArgumentException("No se puede crear un Submitter para la diputación {0}".F(Enum.GetName(typeof(TicketBAIFiscalRegion), region)));
      }
    }
  }
}
