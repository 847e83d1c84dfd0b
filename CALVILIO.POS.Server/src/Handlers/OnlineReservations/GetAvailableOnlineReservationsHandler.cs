/*
 * Asks the online reservations API for reservations on a date and table. Those whose codes the
 * local repository reports as already attended are then dropped. Any exception from either call is
 * rethrown as a DomainException with the same message and the original as its inner exception.
 */
using CALVILIO.POS.Bus.OnlineReservations.DTOs;
using CALVILIO.POS.Bus.OnlineReservations.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.OnlineReservations;
using CALVILIO.POS.Server.Handlers.Common;
using System;
using System.Linq;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.OnlineReservations
{
	public class GetAvailableOnlineReservationsHandler : AutoCommitMessageHandler<GetAvailableOnlineReservationsRequest>
	{
		private readonly IOnlineReservationsAPI api;
		private readonly IOnlineReservationRepository repository;
		public GetAvailableOnlineReservationsHandler(IOnlineReservationsAPI api, IOnlineReservationRepository repository)
		{
			this.api = api;
			this.repository = repository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetAvailableOnlineReservationsRequest request)
		{
			try
			{
				OnlineReservationInListDTO[] availableReservation = this.api.GetAvailableReservations(request.Date, request.IdTable);
				// Only the reservation codes are sent to the repository, which returns those
				// already attended. Example: the API returns A, B and C, the repository returns B,
				// and the response holds A and C.
				string[] alreadyAttended = this.repository.GetAlreadyAttendedOf(availableReservation.Select(x=>x.ReservationCode).ToArray());
				
				return new GetAvailableOnlineReservationsResponse
					       {
						       Reservations = availableReservation
												.Where(x=> !x.ReservationCode.IsIn(alreadyAttended))
												.ToArray()
					       };
			}
			catch (Exception exception)
			{
				throw new DomainException(exception.Message, exception);
			}
		}
	}
}
