/*
 * Pairs a sales order with a delegate that creates a new ticket and one that saves the resulting
 * SalesOrderDraft, all three required non-null at construction and fixed afterwards.
 */
using System;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Ordering
{
    public class CreateSalesOrderDraftParams
    {
        private readonly SalesOrder order;
        private readonly Func<Ticket> createNewTicket;
        private readonly Action<SalesOrderDraft> saveDraftUsing;

        public CreateSalesOrderDraftParams(SalesOrder order, Func<Ticket> createNewTicket, Action<SalesOrderDraft> saveDraftUsing)
        {
            Check.Require(order != null, "El pedido no puede ser nulo");
            Check.Require(createNewTicket != null, "El delegado para crear un nuevo ticket no puede ser nulo");
            Check.Require(saveDraftUsing != null, "El delegado para guardar el borrador no puede ser nulo");
            
            this.createNewTicket = createNewTicket;
            this.saveDraftUsing = saveDraftUsing;
            this.order = order;
        }

        public SalesOrder Order
        {
            get { return order; }
        }

        public Func<Ticket> CreateNewTicket
        {
            get { return createNewTicket; }
        }

        /// <summary>
        /// Backed by the constructor's saveDraftUsing argument; unlike CreateSalesOrderParams,
        /// there is no no-op default to fall back on.
        /// </summary>
        public Action<SalesOrderDraft> SaveDraft
        {
            get { return saveDraftUsing; }
        }
    }
}
