/*
 * Request to attend an online reservation, carrying its code, times, customer, notes, prepayment
 * and offer code together with a TicketId and TableCompanions. Its fields follow
 * OnlineReservationInListDTO, with TableCompanions and OriginalLocation in place of Companions and
 * Location.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.OnlineReservations.Messages
{
    [TypeScriptMessage]
    public class AttendOnlineReservationRequest : AbstractMessage
    {
        public AttendOnlineReservationRequest()
        {
            ReservationCode = string.Empty;
            TicketId = 0;
            TableCompanions = 0;
            Customer = string.Empty;
            Notes = string.Empty;
            StartTime = DateTime.MinValue;
            EndTime = DateTime.MinValue;
            PrepaymentAmount = decimal.Zero;
            OfferCode = string.Empty;
        }

        public string ReservationCode { get; set; }
        public int TicketId { get; set; }
        public int TableCompanions { get; set; }
        public string Customer { get; set; }
        public string Notes { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public decimal PrepaymentAmount { get; set; }
        /// <summary>
        /// OriginalLocation is the only string the constructor leaves unset, so it stays null until
        /// the sender fills it.
        /// </summary>
        public string OriginalLocation { get; set; }
        public string OfferCode { get; set; }
    }
}
