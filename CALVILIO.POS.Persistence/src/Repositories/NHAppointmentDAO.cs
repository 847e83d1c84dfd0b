/*
 * Runs read-only LINQ queries on appointments for a calendar view: the appointments of one day,
 * shaped into list DTOs, and the distinct appointment times within a range. Both queries execute
 * immediately through ToList on the current unit-of-work session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHAppointmentDAO : IAppointmentDAO
	{
		public IEnumerable<AppointmentInListDTO> GetAppointmentsByDate(DateTime date)
		{
			var from = date.Date;
			// The window runs from midnight to one second before the next midnight; for any time
			// on a given day, it covers 00:00:00 to 23:59:59 of that day.
			var to = date.Date.AddDays(1).AddSeconds(-1);

			return UnitOfWork.CurrentSession.Query<Appointment>()
				.Where(x => from <= x.Date && x.Date <= to)
				.OrderBy(x => x.Date)
				.Select(x => new AppointmentInListDTO
				{
					Id = x.Id,
					Customer = x.Customer.FiscalName,
					Status = x.Status,
					Notes = x.Notes,
					Date = x.Date,
					Guests = x.Guests,
					SaleLocation = x.Location.SaleCenterName + " " + x.Location.SaleLocationName
				}).ToList();
		}

		/// <summary>
		/// The range is inclusive at both ends and used as given; results are returned latest
		/// first.
		/// </summary>
		public IEnumerable<DateTime> GetBusyDays(DateTime from, DateTime to)
		{
			return UnitOfWork.CurrentSession.Query<Appointment>()
				.Where(x => from <= x.Date && x.Date <= to)
				.OrderByDescending(x => x.Date)
				.Select(x => x.Date)
				.Distinct()
				.ToList();
		}
	}
}
