/*
 * Lists appointments on one date as list DTOs, and the busy days between a from and a to date.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface IAppointmentDAO 
    {
        IEnumerable<AppointmentInListDTO> GetAppointmentsByDate(DateTime date);
        IEnumerable<DateTime> GetBusyDays(DateTime from, DateTime to);
    }
}
