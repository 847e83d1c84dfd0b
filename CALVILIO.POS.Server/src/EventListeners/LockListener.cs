/*
 * Makes serial-number generation take the row lock on the series and catch up with the number
 * stored in the database. Another session may have advanced that number past the loaded entity.
 */
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate;
using System;

namespace CALVILIO.POS.Server.EventListeners
{
    public class LockListener
        : IDomainEventListener<BeforeGenerateSerialNumberEvent>
    {
        /// <summary>
        /// When set, this static delegate replaces the database read for every instance.
        /// </summary>
        public static Func<Serie, int> OverrideGetLastNumber;

        public void Notify(BeforeGenerateSerialNumberEvent args)
        {
            // The upgrade lock is taken before reading, so concurrent generators wait here instead
            // of reading the same last number.
            UnitOfWork.CurrentSession.Lock(args.Serie, LockMode.Upgrade);

            var getLastNumber = OverrideGetLastNumber ?? GetLastNumber;
            var lastNumber = getLastNumber(args.Serie);

            // Example: loaded value 41, stored 45; the series becomes 45. A stored value equal or
            // lower changes nothing.
            if (lastNumber > args.Serie.LastNumber)
            {
                using (DomainEvents.Mute())
                {
                    // Domain events are muted while this is assigned, so the catch-up itself
                    // raises none.
                    args.Serie.LastNumber = lastNumber;
                }
            }
        }

        private static int GetLastNumber(Serie serie)
        {
            return UnitOfWork.CurrentSession
                .CreateSQLQuery("select LastNumber from Serie where Id = :id")
                .SetParameter("id", serie.Id).UniqueResult<int>();
        }
    }
}
