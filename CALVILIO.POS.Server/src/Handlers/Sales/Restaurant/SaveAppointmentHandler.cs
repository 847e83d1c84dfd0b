/*
 * Creates or updates a restaurant appointment from the request. It then saves it, flags it as
 * changed and writes an audit entry with the customer and date. GetAppointment loads an existing
 * appointment when the DTO id is non-zero or builds a new one. It copies the editable fields and
 * applies the requested status change using the sending user and POS.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class SaveAppointmentHandler : AutoCommitMessageHandler<SaveAppointmentRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IAppointmentRepository appointmentRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IMapper<BuyerCustomerDTO, BuyerCustomer> customerMapper;
        private readonly IMapper<TicketLocationDTO, TicketLocation> ticketLocationMapper;

        public SaveAppointmentHandler(IPosRepository posRepository, IUserRepository userRepository, IAppointmentRepository appointmentRepository, IAuditEventDAO auditory,
            IMapper<BuyerCustomerDTO, BuyerCustomer> customerMapper, IMapper<TicketLocationDTO, TicketLocation> ticketLocationMapper)
        {
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.appointmentRepository = appointmentRepository;
            this.auditory = auditory;
            this.customerMapper = customerMapper;
            this.ticketLocationMapper = ticketLocationMapper;
        }

        protected override AbstractMessage Process(SaveAppointmentRequest request)
        {
            // The appointment is fully built, including any status transition, before it is saved.
            var appointment = GetAppointment(request);
            appointmentRepository.Save(appointment);
            // Changed is called after Save, on the saved instance.
            appointment.Changed();

            auditory.Register(
                Audit.Event(AuditEventType.Appointment_Save, request)
                    .Text(Res.Msg.MSG_APPOINTMENT_SAVED, Audit.String(appointment.Customer), appointment.Date)
                    .Details(Audit.Details(appointment)));

            return new SaveAppointmentResponse();
        }

        /// <summary>
        /// Resolves the sender's POS and user, both of which must be present in the request or
        /// .Value throws. These are used as the creator for new appointments and as the actor for
        /// Close and Cancel.
        /// </summary>
        private Appointment GetAppointment(SaveAppointmentRequest request)
        {
            AppointmentForEditionDTO dto = request.Appointment;

            PosBase pos = posRepository.FindById(request.Sender.PosId.Value);
            User user = userRepository.FindById(request.Sender.UserId.Value);
            // The customer is converted to a buyer form and mapped to the domain customer assigned
            // to the appointment.
            BuyerCustomer customer = customerMapper.Map(dto.Customer.ToBuyerCustomer());
            
            // An id of 0 means a new appointment. Any other id loads the stored one, and the
            // fields below then overwrite it with the DTO values.
            Appointment app = dto.Id != 0 ? appointmentRepository.FindById(dto.Id) : new Appointment(dto.Date, customer, user, pos, dto.Notes);

            // These fields are set for both new and loaded appointments, so a new one ends up with
            // the same values its constructor received.
            app.Date = dto.Date;
            app.Notes = dto.Notes;
            app.Customer = customer;
            app.Date = dto.Date;
            app.Guests = dto.Guests;
            // A location whose SaleCenterId is 0 is treated as no location, and the appointment's
            // location is cleared to null.
            app.Location = dto.Location.SaleCenterId != 0 ? ticketLocationMapper.Map(dto.Location) : null;

            // Only one of the three status checks can match, since they test one value. Closed and
            // Cancelled record the sender's user and POS; Pending reopens.
            if (dto.Status == AppointmentStatus.Closed)
            {
                app.Close(user, pos);
            }

            if (dto.Status == AppointmentStatus.Cancelled)
            {
                app.Cancel(user, pos);
            }

            // A status other than these three leaves the appointment's state as it was.
            if (dto.Status == AppointmentStatus.Pending)
            {
                app.Reopen();
            }

            return app;
        }
    }
}
