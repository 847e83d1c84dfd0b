/*
 * Flat row for an appointment list. The customer and the sale location are plain strings rather
 * than nested objects, and Guests stays nullable.
 */
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class AppointmentInListDTO
    {
        public AppointmentInListDTO()
        {
            // new DateTime() equals DateTime.MinValue, the same value default gives.
            Date = new DateTime();
            Id = 0;
            Customer = string.Empty;
            Notes = string.Empty;
            Status = AppointmentStatus.Pending;
            // Null, not zero, marks an unknown guest count.
            Guests = null;
            SaleLocation = string.Empty;
        }

        public int Id { get; set; }

        public DateTime Date { get; set; }

        public string Customer { get; set; }

        public string Notes { get; set; }

        public AppointmentStatus Status { get; set; }

        public int? Guests { get; set; }

        public string SaleLocation { get; set; }
    }
}
