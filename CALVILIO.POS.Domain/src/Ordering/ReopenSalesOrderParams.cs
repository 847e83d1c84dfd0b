/*
 * Bundles the five delegates a sales-order reopen needs: creating and deleting a ticket, saving a
 * draft, deleting the order, and sending the deletion to an external document service. The
 * constructor rejects a null delegate, and the object exposes each one read-only, so holders can
 * call them without null checks. Several property names differ from their field names, such as
 * SaveDraft for saveDraftUsing and DeleteOrder for deleteOrderUsing.
 */
using System;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Ordering
{
    public class ReopenSalesOrderParams
    {
        private readonly Func<Ticket> createNewTicket;
        private readonly Action<Ticket> deleteTicketUsing;
        private readonly Action<SalesOrderDraft> saveDraftUsing;
        private readonly Action<SalesOrder> deleteOrderUsing;
        private readonly Action<SalesOrder> submitDeletionToDocumenExternalInfoService;

        public ReopenSalesOrderParams(Func<Ticket> createNewTicket, 
                                      Action<Ticket> deleteTicketUsing, 
                                      Action<SalesOrderDraft> saveDraftUsing, 
                                      Action<SalesOrder> deleteOrderUsing, 
                                      Action<SalesOrder> submitDeletionToDocumenExternalInfoService)
        {
            // Each Check.Require guards one delegate. The checks run before any field is assigned,
            // so a failing call leaves no object behind.
            Check.Require(saveDraftUsing != null, "El delegado para guardar el borrador no puede ser nulo");
            Check.Require(createNewTicket != null, "El delegado para crear un nuevo ticket no puede ser nulo");
            Check.Require(deleteOrderUsing != null, "El delegado para borrar el pedido no puede ser nulo");
            Check.Require(deleteTicketUsing != null, "El delegado para borrar el ticket no puede ser nulo");
            Check.Require(submitDeletionToDocumenExternalInfoService != null, "El delegado para enviar la eliminación a servicios externos no puede ser nulo");
            this.createNewTicket = createNewTicket;
            this.saveDraftUsing = saveDraftUsing;
            this.deleteOrderUsing = deleteOrderUsing;
            this.deleteTicketUsing = deleteTicketUsing;
            this.submitDeletionToDocumenExternalInfoService = submitDeletionToDocumenExternalInfoService;
        }

        public Func<Ticket> CreateNewTicket
        {
            get { return createNewTicket; }
        }

        public Action<SalesOrderDraft> SaveDraft
        {
            get { return saveDraftUsing; }
        }

        public Action<SalesOrder> DeleteOrder
        {
            get { return deleteOrderUsing; }
        }

        public Action<Ticket> DeleteTicket
        {
            get { return deleteTicketUsing; }
        }

        public Action<SalesOrder> SubmitDeletionToDocumenExternalInfoService
        {
            get { return submitDeletionToDocumenExternalInfoService; }
        }
    }
}
