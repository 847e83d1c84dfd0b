/*
 * Loads an existing appointment by request.Id and returns it mapped to the same
 * AppointmentForEditionDTO type that CreateAppointmentHandler produces.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class EditAppointmentHandler : AutoCommitMessageHandler<EditAppointmentRequest>
	{
		private readonly IAppointmentRepository repository;
		private readonly IMapper<Appointment, AppointmentForEditionDTO> mapper;

		public EditAppointmentHandler(IAppointmentRepository repository, IMapper<Appointment, AppointmentForEditionDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(EditAppointmentRequest request)
		{
			// This is a read only: the appointment is mapped and returned, and nothing on it is
			// changed or saved here.
			var appointment = repository.FindById(request.Id);
			return new EditAppointmentsResponse
			{
				Appointment = mapper.Map(appointment)
			};
		}
	}
}
