/*
 * Builds an editable appointment DTO for a new booking and touches no repository. It maps a fresh
 * Appointment dated from the request, with placeholder customer, user and point-of-sale objects,
 * and returns the result in a CreateAppointmentResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class CreateAppointmentHandler : AutoCommitMessageHandler<CreateAppointmentRequest>
	{
		private readonly IMapper<Appointment, AppointmentForEditionDTO> mapper;

		public CreateAppointmentHandler(IMapper<Appointment, AppointmentForEditionDTO> mapper)
		{
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(CreateAppointmentRequest request)
		{
			// Only request.Date comes from the request; the customer, user and Pos are new blank
			// objects and both strings are empty.
			AppointmentForEditionDTO appointmentDTO = mapper.Map(new Appointment(request.Date, new BuyerCustomer(), new User(), new Pos(string.Empty), string.Empty));

			return new CreateAppointmentResponse
			{
				Appointment = appointmentDTO
			};
		}
	}
}
