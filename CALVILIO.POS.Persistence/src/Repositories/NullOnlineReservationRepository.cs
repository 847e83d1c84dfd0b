/*
 * Online reservation repository that keeps nothing. Add and Delete do nothing, and every query
 * returns an empty result: Maybe.Empty, an empty sequence or an empty array. Callers therefore see
 * no reservations to notify, none attended, and none found by ticket.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Repositories;
using System.Collections.Generic;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NullOnlineReservationRepository: IOnlineReservationRepository
    {
        #region IOnlineReservationRepository Members

        public void Add(OnlineReservation reservation)
        {
        }

        /// <summary>
        /// Empty for any ticketId, even one just passed to Add.
        /// </summary>
        public Maybe<OnlineReservation> FindByTicketId(int ticketId)
        {
            return Maybe<OnlineReservation>.Empty;
        }

        public IEnumerable<OnlineReservation> GetPendingToNotifyCreation()
        {
            return System.Linq.Enumerable.Empty<OnlineReservation>();
        }

        public IEnumerable<OnlineReservation> GetPendingToNotifyClose()
        {
            return System.Linq.Enumerable.Empty<OnlineReservation>();
        }

        public void Delete(OnlineReservation reservation)
        {
        }

        /// <summary>
        /// Ignores codes and always returns a new empty array, never null.
        /// </summary>
        public string[] GetAlreadyAttendedOf(string[] codes)
        {
            return new string[0];
        }

        #endregion
    }
}
