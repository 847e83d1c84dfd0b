/*
 * Returns the online reservation attached to a ticket as a list DTO. When the ticket has no
 * reservation, the response carries null.
 */
using CALVILIO.POS.Bus.OnlineReservations.DTOs;
using CALVILIO.POS.Bus.OnlineReservations.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.OnlineReservations
{
	public class FindOnlineReservationDetailsHandler : AutoCommitMessageHandler<FindOnlineReservationDetailsRequest>
	{
		private readonly IOnlineReservationRepository repository;

		public FindOnlineReservationDetailsHandler(IOnlineReservationRepository repository)
		{
			this.repository = repository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(FindOnlineReservationDetailsRequest request)
		{
			// Convert copies code, times, customer and notes into the DTO when a reservation is
			// found, and leaves an empty Maybe empty.
			Maybe<OnlineReservationInListDTO> dto = this.repository.FindByTicketId(request.TicketId)
				.Convert(r => new OnlineReservationInListDTO
				             {
					             ReservationCode = r.Code,
					             StartTime = r.StartTime,
					             EndTime = r.EndTime,
					             Customer = r.Customer,
					             Notes = r.Notes
				             });

			// GetValueOrCreateWith(() => null) unwraps the Maybe, so a ticket without a
			// reservation yields a null Reservation rather than an error.
			return new FindOnlineReservationDetailsResponse()
			{
				Reservation = dto.GetValueOrCreateWith(() => null)
			};
		}
	}
}
