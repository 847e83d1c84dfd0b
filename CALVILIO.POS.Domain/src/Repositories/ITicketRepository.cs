/*
 * Declares ticket storage. It loads a ticket by Int32 id or Guid global id, for modification or
 * read-only use, and saves, deletes and creates tickets. It also queries open tickets, some of
 * which can lock the tickets they return.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ITicketRepository
    {
        /// <summary>
        /// Both modification loads take an optional requesterPosId, which defaults to null.
        /// </summary>
        Ticket GetForModification(Int32 id, Int32? requesterPosId = null);
        Ticket GetForModification(Guid globalId, Int32? requesterPosId = null);
        Ticket GetForReadOnly(int id);
        Ticket GetForReadOnly(Guid globalId);
        void Save(Ticket entity);
        void Delete(Ticket entity);
        /// <summary>
        /// Creates a ticket from a TicketLocation, a User and a PosBase.
        /// </summary>
        Ticket CreateNewTicket(TicketLocation location, User user, PosBase pos);
        /// <summary>
        /// The lockTickets flag is also taken by FindOpenedTickets and
        /// FindOpenedUsingPriceListFrom, so callers choose per call whether to lock.
        /// </summary>
        IList<Ticket> FindOpenedInLocation(Int32 saleCenterId, String saleLocationName, Boolean lockTickets);
        /// <summary>
        /// Returns OpenTicket values rather than Ticket entities, and takes no lock flag.
        /// </summary>
        IList<OpenTicket> FindOpened();

        IEnumerable<Ticket> FindOpenedTickets(Boolean lockTickets);

        IList<Ticket> FindOpenedUsingPriceListFrom(Int32 saleCenterId, Boolean lockTickets);
    }
}
