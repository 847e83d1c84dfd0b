/*
 * Cancels an appointment on behalf of the user and terminal that sent the request, and audits it.
 * The appointment, user and terminal are each loaded by id. Cancel receives the user and terminal,
 * the appointment is flagged as changed, and an Appointment_Cancelled entry records the
 * appointment's date and customer.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class CancelAppointmentHandler : AutoCommitMessageHandler<CancelAppointmentRequest>
    {
        private readonly IAppointmentRepository appointmentRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IAuditEventDAO auditory;

        public CancelAppointmentHandler(IPosRepository posRepository, IUserRepository userRepository,
            IAppointmentRepository appointmentRepository, IAuditEventDAO auditory)
        {
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.appointmentRepository = appointmentRepository;
            this.auditory = auditory;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(CancelAppointmentRequest request)
        {
            var appointment = appointmentRepository.FindById(request.AppointmentId);
            // Sender.UserId and Sender.PosId are nullable, so .Value throws
            // InvalidOperationException when the request carries no user or terminal.
            var user = userRepository.FindById(request.Sender.UserId.Value);
            var pos = posRepository.FindById(request.Sender.PosId.Value);

            // The appointment is cancelled and flagged before the audit entry is built, so
            // Audit.Details(appointment) captures the cancelled state.
            appointment.Cancel(user, pos);
            appointment.Changed();

            // The event type is written fully qualified, although the static using would also
            // resolve it.
            auditory.Register(Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.Appointment_Cancelled, request)
                .Text(Res.Msg.MSG_APPOINTMENT_CANCELLED, appointment.Date, Audit.String(appointment.Customer))
                .Details(Audit.Details(appointment))
            );

            return new CancelAppointmentResponse();
        }
    }
}
