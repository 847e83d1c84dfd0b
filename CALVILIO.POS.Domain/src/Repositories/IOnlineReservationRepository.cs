/*
 * Stores online reservations and tracks which still need creation or close notifications sent. It
 * adds, deletes and finds reservations by ticket id, and checks reservation codes for attendance.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IOnlineReservationRepository
    {
        void Add(OnlineReservation reservation);
        /// <summary>
        /// Returns a Maybe because a ticket may have no reservation.
        /// </summary>
        Maybe<OnlineReservation> FindByTicketId(Int32 ticketId);
        IEnumerable<OnlineReservation> GetPendingToNotifyCreation();
        IEnumerable<OnlineReservation> GetPendingToNotifyClose();
        void Delete(OnlineReservation reservation);
        /// <summary>
        /// Takes an array of codes and returns codes, so many codes are checked in one call.
        /// </summary>
        String[] GetAlreadyAttendedOf(String[] codes);
    }
}
