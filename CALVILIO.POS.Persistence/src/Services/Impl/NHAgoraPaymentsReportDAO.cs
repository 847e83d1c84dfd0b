/*
 * Reads payment report data for groups of points of sale through named NHibernate queries, mapping
 * each result row onto a report object by column alias. It also resolves a payment reference to
 * the document issued for its ticket. The reference is first turned into a ticket global id, and
 * the Guid overload of GetDocument then searches invoices, delivery notes and sales orders in
 * turn. Only the injected dependencies are kept as fields; no other state is shared between calls.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using NHibernate.Transform;
namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHAgoraPaymentsReportDAO : IAgoraPaymentsReportDAO
    {
        private readonly IQueryProvider queryProvider;
        private readonly ITicketRepository ticketRepository;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IDeliveryNoteRepository deliveryNoteRepository;

        public NHAgoraPaymentsReportDAO(IQueryProvider queryProvider, 
            ITicketRepository ticketRepository, 
            IInvoiceRepository invoiceRepository,
            ISalesOrderRepository salesOrderRepository,
            IDeliveryNoteRepository deliveryNoteRepository)
        {
            this.queryProvider = queryProvider;
            this.ticketRepository = ticketRepository;
            this.invoiceRepository = invoiceRepository;
            this.salesOrderRepository = salesOrderRepository;
            this.deliveryNoteRepository = deliveryNoteRepository;

        }

        /// <summary>
        /// Both dates are cut to midnight with Date, so any time of day the caller passes is
        /// dropped. The cutoff keeps only hours and minutes: 06:30:45 is sent as "06:30".
        /// SetParameterList binds the whole array to one list parameter. AliasToBean fills each
        /// result object by matching column aliases to property names.
        /// </summary>
        public IEnumerable<AgoraPaymentsSalesByDay> GetSales(int[] posGroupIds, DateTime from, DateTime to,
            DateTime cutoffTime, bool amexIsExternal)
        {
            return queryProvider
                .GetNamedQuery("GetAgoraPaymentsSales")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date)
                .SetParameter("cutoffTime", cutoffTime.ToString("HH:mm"))
                .SetParameter("amexIsExternal", amexIsExternal)
                .SetParameterList("posGroupIds", posGroupIds)
                .SetResultTransformer(Transformers.AliasToBean<AgoraPaymentsSalesByDay>())
                .List<AgoraPaymentsSalesByDay>();
        }

        /// <summary>
        /// Same day and cutoff handling as GetSales, for a single date.
        /// </summary>
        public IEnumerable<AgoraPaymentsTransactionSummaryFromAgora> GetTransactions(int[] posGroupIds, DateTime date, DateTime cutoffTime)
        {
            return queryProvider
                .GetNamedQuery("GetAgoraPaymentsTransactions")
                .SetParameter("date", date.Date)
                .SetParameter("cutoffTime", cutoffTime.ToString("HH:mm"))
                .SetParameterList("posGroupIds", posGroupIds)
                .SetResultTransformer(Transformers.AliasToBean<AgoraPaymentsTransactionSummaryFromAgora>())
                .List<AgoraPaymentsTransactionSummaryFromAgora>();
        }

        /// <summary>
        /// UniqueResult yields null when no row matches the reference, and NHibernate throws if
        /// more than one row matches.
        /// </summary>
        public AgoraPaymentsTransactionSummaryFromAgora GetTransaction(string psp)
        {
            return queryProvider
                .GetNamedQuery("GetAgoraPaymentsTransaction")
                .SetParameter("psp", psp)                
                .SetResultTransformer(Transformers.AliasToBean<AgoraPaymentsTransactionSummaryFromAgora>())
                .UniqueResult<AgoraPaymentsTransactionSummaryFromAgora>();
        }

        /// <summary>
        /// Works in two steps: reference to ticket global id, then global id to document.
        /// </summary>
        public (string ticketNumber, int ticketSerieNumber, Guid ticketId) GetDocument(string psp)
        {
            var ticketGlobalId = GetTicketGlobalId(psp);
            return GetDocument(ticketGlobalId);
        }

        private Guid GetTicketGlobalId(string psp)
        {
            // Asking for Guid? lets a query with no matching row come back as null instead of
            // failing the conversion to Guid.
            var ticketGlobalId = queryProvider
                .GetNamedQuery("GetAgoraPaymentsTicketGlobalIdByPSP")
                .SetParameter("psp", psp)
                .UniqueResult<Guid?>();

            // An unknown reference maps to Guid.Empty rather than null, so the document lookup
            // below still runs and its not-found handling decides the result.
            return ticketGlobalId ?? Guid.Empty;
        }

        public (string ticketNumber, int ticketSerieNumber, Guid ticketId) GetDocument(Guid ticketGlobalId)
        {
            // Returned when the ticket is missing or no document is linked to it, with the ticket
            // id kept so callers can still tell which ticket was looked up.
            var noDocument = (String.Empty, 0, ticketGlobalId);
            try
            {
                var ticket = ticketRepository.GetForReadOnly(ticketGlobalId);

                // Lookup order sets precedence: an invoice wins over a delivery note, which wins
                // over a sales order.
                var invoice = invoiceRepository.FindByTicketId(ticket.Id);
                if (invoice != null)
                    return (invoice.SerialNumber.SerieName, invoice.SerialNumber.Number, ticketGlobalId);

                var deliveryNote = deliveryNoteRepository.FindByTicketId(ticket.Id);
                if (deliveryNote != null)
                    return (deliveryNote.SerialNumber.SerieName, deliveryNote.SerialNumber.Number, ticketGlobalId);

                // Unlike the two lookups above, this one uses the repository's Get method, but a
                // null result is still read as no sales order.
                var salesOrder = salesOrderRepository.GetByTicketId(ticket.Id);
                if (salesOrder != null)
                    return (salesOrder.SerialNumber.SerieName, salesOrder.SerialNumber.Number, ticketGlobalId);

                return noDocument;
            }
            catch (TicketNotFoundException)
            {
                return noDocument;
            }
        }
    }
}
