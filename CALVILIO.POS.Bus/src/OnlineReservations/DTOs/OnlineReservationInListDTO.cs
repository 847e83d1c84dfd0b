/*
 * Row describing one online reservation in a list. FindOnlineReservationDetailsResponse returns a
 * single row and GetAvailableOnlineReservationsResponse returns an array of them. The constructor
 * gives every field a non-null default: empty strings, zero for Companions and PrepaymentAmount,
 * and DateTime.MinValue for both StartTime and EndTime.
 */
using System;

namespace CALVILIO.POS.Bus.OnlineReservations.DTOs
{
    public class OnlineReservationInListDTO
    {
        public OnlineReservationInListDTO()
        {
            ReservationCode = string.Empty;
            StartTime = DateTime.MinValue;
            EndTime = DateTime.MinValue;
            Customer = string.Empty;
            Location = string.Empty;
            Companions = 0;
            Notes = string.Empty;
            PrepaymentAmount = decimal.Zero;
            OfferCode = string.Empty;
        }

        public string ReservationCode { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Customer { get; set; }
        public string Location { get; set; }
        public int Companions { get; set; }
        public string Notes { get; set; }
        public decimal PrepaymentAmount { get; set; }
        public string OfferCode { get; set; }
    }
}
