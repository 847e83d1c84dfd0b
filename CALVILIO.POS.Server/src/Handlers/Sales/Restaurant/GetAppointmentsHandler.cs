/*
 * Fills a monthly calendar DTO from two DAO queries: the appointments on request.CurrentDate, and
 * the busy days between request.From and request.To. Both results are turned into arrays before
 * the response is returned.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetAppointmentsHandler : AutoCommitMessageHandler<GetMonthlyAppointmentsRequest>
	{
		private readonly IAppointmentDAO dao;

		public GetAppointmentsHandler(IAppointmentDAO dao)
		{
			this.dao = dao;
		}

		protected override AbstractMessage Process(GetMonthlyAppointmentsRequest request)
		{
			return new GetMonthlyAppointmentsResponse
			{
				Calendar = new MonthlyAppointmentsDTO
				{
					CurrentAppointments = dao.GetAppointmentsByDate(request.CurrentDate).ToArray(),
					BusyDays = dao.GetBusyDays(request.From, request.To).ToArray()
				}
			};
		}
	}
}
