/*
 * Extends the generic sales order draft repository with a delete and a lookup, both keyed by
 * ticket.
 */
using System;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISalesOrderDraftRepository : IRepository<SalesOrderDraft>
    {
        /// <summary>
        /// Takes the Ticket entity, while FindByTicketId takes only its Int32 id.
        /// </summary>
        void DeleteByTicket(Ticket ticket);
        SalesOrderDraft FindByTicketId(Int32 ticketId);
    }
}
