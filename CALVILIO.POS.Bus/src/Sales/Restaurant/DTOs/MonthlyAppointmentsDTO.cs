/*
 * Appointments for a month view: the appointments currently listed, plus the dates marked busy.
 * Both arrays start empty.
 */
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class MonthlyAppointmentsDTO
    {
        public MonthlyAppointmentsDTO()
        {
            CurrentAppointments = new AppointmentInListDTO[0];
            BusyDays = new DateTime[0];
        }

        public AppointmentInListDTO[] CurrentAppointments { get; set; }

        public DateTime[] BusyDays { get; set; }
    }
}
