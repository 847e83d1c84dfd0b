/*
 * When a sale center switches its price list, each opened ticket the repository returns for that
 * sale center is told the new price list.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
	public class PriceListListener : IDomainEventListener<SaleCenterPriceListChangedEvent>
	{
		private readonly ITicketRepository ticketRepository;

		public PriceListListener(ITicketRepository ticketRepository)
		{
			this.ticketRepository = ticketRepository;
		}

		public void Notify(SaleCenterPriceListChangedEvent args)
		{
			// The old and new price lists must differ by Id, because the lookup below queries the
			// database.
			Check.Require(args.NewPriceList.Id != args.OldPriceList.Id,
				"esto consulta la base de datos, si no ha habido un cambio de tarifa real no se debe lanzar el evento");

			ticketRepository.FindOpenedUsingPriceListFrom(args.SaleCenter.Id, true).Each(
				x => x.SaleCenterPriceListHasChangedTo(args.NewPriceList)
				);
		}
	}
}
