/*
 * Carries one appointment in editable form, together with the statuses and locations a caller can
 * choose from. The constructor gives every reference member a non-null value, so nothing is null
 * until a caller sets it.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class AppointmentForEditionDTO
    {
        public AppointmentForEditionDTO()
        {
            Id = 0;
            // default for DateTime is DateTime.MinValue, not the current date.
            Date = default;
            Customer = new CustomerDetailsDTO();
            Notes = String.Empty;
            Status = AppointmentStatus.Pending;
            ExistingStatuses = new AppointmentStatus[0];
            // default for int? is null, so a new appointment has no guest count rather than zero
            // guests.
            Guests = default;
            ExistingLocations = new TicketLocationDTO[0];
            Location = new TicketLocationDTO();
        }

        public int Id { get; set; }

        public DateTime Date { get; set; }

        public CustomerDetailsDTO Customer { get; set; }

        public string Notes { get; set; }

        public AppointmentStatus Status { get; set; }

        public AppointmentStatus[] ExistingStatuses { get; set; }

        public int? Guests { get; set; }

        public TicketLocationDTO[] ExistingLocations { get; set; }

        public TicketLocationDTO Location { get; set; }
    }
}
