/*
 * Writes opened tickets under the "Tickets" element, each converted with ToModel using the
 * ticket's opener user and POS. GetTickets picks one source in priority order: a numeric Id, then
 * a non-empty GlobalId, then a sale center with its location name, and otherwise all opened
 * tickets.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using log4net;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class OpenedTicketsExporter<TDocument> : IOpenedTicketsExporter<TDocument>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IModelWriter<TDocument> writer;

        public OpenedTicketsExporter(ITicketRepository ticketRepository, IModelWriter<TDocument> writer)
        {
            this.ticketRepository = ticketRepository;
            this.writer = writer;
        }

        public void ExportTo(TDocument document, ExportOpenedTicketsParamsDTO @params)
        {
            writer.WriteTo(document, "Tickets", GetTickets(@params).Select(ticket => ticket.ToModel(ticket.OpenerUser, ticket.OpenerPos, true)));
        }

        private IEnumerable<Ticket> GetTickets(ExportOpenedTicketsParamsDTO @params)
        {
            // Once a criterion matches, the criteria after it are ignored.
            if (@params.Id.HasValue)
            {
                return SingleTicketToArray(() => ticketRepository.GetForReadOnly(@params.Id.Value));
            }
            if (@params.GlobalId != Guid.Empty)
            {
                return SingleTicketToArray(() => ticketRepository.GetForReadOnly(@params.GlobalId));
            }
            if(@params.SaleCenterId.HasValue)
            {
                return ticketRepository.FindOpenedInLocation(@params.SaleCenterId.Value, @params.SaleLocationName, false);
            }
            return ticketRepository.FindOpenedTickets(false);
        }

        /// <summary>
        /// A null ticket, a frozen ticket or TicketNotFoundException all give an empty array. An id
        /// with no match therefore exports an empty list instead of failing.
        /// </summary>
        private static Ticket[] SingleTicketToArray(Func<Ticket> loadTicket)
        {
            try
            {
                var ticket = loadTicket();
                return ticket == null || ticket.IsFrozen ? new Ticket[0] : ticket.AsArray();
            }
            catch (TicketNotFoundException) { return new Ticket[0]; }
        }
    }
}
