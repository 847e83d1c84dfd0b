/*
 * Deletes an appointment found by id and writes an audit event naming its date and customer, then
 * returns an empty DeleteAppointmentResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class DeleteAppointmentHandler : AutoCommitMessageHandler<DeleteAppointmentRequest>
	{
		private readonly IAppointmentRepository repository;
		private readonly IAuditEventDAO auditory;

		public DeleteAppointmentHandler(IAppointmentRepository repository, IAuditEventDAO auditory)
		{
			this.repository = repository;
			this.auditory = auditory;
		}

		protected override AbstractMessage Process(DeleteAppointmentRequest request)
		{
			var appointment = repository.FindById(request.AppointmentId);
			// The loaded object is still used after repository.Delete: Deleted() is called on it,
			// and its Date and Customer fill the audit text, so both must stay readable after
			// deletion.
			repository.Delete(appointment);
			appointment.Deleted();
			// The event type Appointment_Delete carries the request, and the
			// MSG_APPOINTMENT_DELETED text is filled with the date and Audit.String of the
			// customer.
			auditory.Register(Audit.Event(AuditEventType.Appointment_Delete, request)
				.Text(Res.Msg.MSG_APPOINTMENT_DELETED, appointment.Date, Audit.String(appointment.Customer)));
			return new DeleteAppointmentResponse();
		}
	}
}
