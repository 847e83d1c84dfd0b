/*
 * Turns domain events into calls on an upload message registry. Each Notify overload takes the
 * entity the event carries and hands it to a matching Register method. The listener keeps no state
 * beyond the registry reference it receives at construction, so any queuing or sending is left to
 * the registry. Most handlers forward without conditions. Several events share one registration:
 * system day opened and closed, clock-in and clock-out, and reopen registered like delete. Two
 * handlers check event data before registering anything.
 */
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Hub;

namespace CALVILIO.POS.Server.EventListeners
{
    /// <summary>
    /// Each IDomainEventListener&lt;T&gt; interface listed here adds one Notify(T) overload below.
    /// An event type that is not listed here never reaches the registry through this class.
    /// </summary>
    public class UploadDataListener : IDomainEventListener<TicketFrozenEvent>
       , IDomainEventListener<DeliveryNotePaymentAddedEvent>
       , IDomainEventListener<SalesOrderPaymentAddedEvent>
       , IDomainEventListener<PosCurrentAmountChangedEvent>
       , IDomainEventListener<SystemDayOpenedEvent>
       , IDomainEventListener<SystemDayClosedEvent>
       , IDomainEventListener<SalesOrderCreatedEvent>
       , IDomainEventListener<SalesOrderDeletedEvent>
       , IDomainEventListener<SalesOrderReopenedEvent>
       , IDomainEventListener<SalesOrderCancelledEvent>
       , IDomainEventListener<TicketCancelledEvent>
       , IDomainEventListener<DeliveryNoteCreatedEvent>
       , IDomainEventListener<DeliveryNoteDeletedEvent>
       , IDomainEventListener<CashTransactionRegisteredEvent>
       , IDomainEventListener<StockChangeUpdatedEvent>
       , IDomainEventListener<DayClosedEvent>
       , IDomainEventListener<CustomerChangedEvent>
       , IDomainEventListener<ProductCategoryAddedEvent>
       , IDomainEventListener<ProductCategoryRemovedEvent>
       , IDomainEventListener<DayOpenedEvent>
       , IDomainEventListener<InvoiceCreatedEvent>
       , IDomainEventListener<InvoicePaymentChangedEvent>
       , IDomainEventListener<TicketPaymentsFrozenEvent>
       , IDomainEventListener<SalesOrderFrozenEvent>
       , IDomainEventListener<DeliveryNoteFrozenEvent>
       , IDomainEventListener<TrainingSessionCompletedEvent>
       , IDomainEventListener<SerieLastNumberExternallyUpdatedEvent>
       , IDomainEventListener<AppointmentChangedEvent>
       , IDomainEventListener<AppointmentDeletedEvent>
       , IDomainEventListener<InvoiceCustomerDataUpdatedEvent>
       , IDomainEventListener<DeliveryNoteCustomerDataUpdatedEvent>
       , IDomainEventListener<DeliveryNoteCustomerChangedEvent>
       , IDomainEventListener<SalesOrderCustomerChangedEvent>
       , IDomainEventListener<SalesOrderDeliveryAddressChangedEvent>
       , IDomainEventListener<InvoiceTipAddedEvent>
       , IDomainEventListener<WorkingPeriodClockedInEvent>
       , IDomainEventListener<WorkingPeriodClockedOutEvent>
       , IDomainEventListener<DeliveryNoteReopenedEvent>
       , IDomainEventListener<InvoiceProcessedEvent>
       , IDomainEventListener<InvoiceUnprocessedEvent>
       , IDomainEventListener<SalesOrderProcessedEvent>
       , IDomainEventListener<SalesOrderUnprocessedEvent>
       , IDomainEventListener<DeliveryNoteProcessedEvent>
       , IDomainEventListener<DeliveryNoteUnprocessedEvent>
       , IDomainEventListener<DeliveryStatusChangedEvent>
       , IDomainEventListener<DeliveryPersonBalanceChangedEvent>
       , IDomainEventListener<SalesOrderDeliveryPersonChangedEvent>
       , IDomainEventListener<ScaleSaleItemsUpdatedEvent>
       , IDomainEventListener<CouponUpdatedEvent>
       , IDomainEventListener<TicketTableCompanionChangedEvent>
       , IDomainEventListener<SalesOrdersDeliveredEvent>
    {
        // This is the only collaborator, set once in the constructor. Every handler writes to it,
        // and nothing in this class reads from it.
        private readonly IUploadMessageRegistry registry;

        public UploadDataListener(IUploadMessageRegistry registry)
        {
            this.registry = registry;
        }

        public void Notify(TicketFrozenEvent args)
        {
            registry.RegisterTicketFrozen(args.Ticket);
        }

        // A payment on a delivery note is registered against the ticket the note wraps. Only the
        // newly added payments are passed, not the full payment list.
        public void Notify(DeliveryNotePaymentAddedEvent args)
        {
            registry.RegisterTicketPayments(args.DeliveryNote.Ticket, args.NewPayments);
        }

        public void Notify(DeliveryNoteDeletedEvent args)
        {
            registry.RegisterDeliveryNoteDeleted(args.DeliveryNote);
        }

        // This follows the same path as delivery note payments. The sales order's ticket and just
        // its new payments go to RegisterTicketPayments.
        public void Notify(SalesOrderPaymentAddedEvent args)
        {
            registry.RegisterTicketPayments(args.SalesOrder.Ticket, args.NewPayments);
        }

        public void Notify(PosCurrentAmountChangedEvent args)
        {
            registry.RegisterPosStatus(args.OriginPos);
        }

        // Opening and closing a system day both make the same call with the close-out record and
        // its workplace. The registry therefore sees the close-out in each state.
        public void Notify(SystemDayOpenedEvent args)
        {
            registry.RegisterSystemCloseOut(args.CloseOut, args.Workplace);
        }

        public void Notify(SystemDayClosedEvent args)
        {
            registry.RegisterSystemCloseOut(args.CloseOut, args.Workplace);
        }

        public void Notify(SalesOrderCreatedEvent args)
        {
            registry.RegisterSalesOrderCreated(args.SalesOrder);
        }

        public void Notify(SalesOrderDeletedEvent args)
        {
            registry.RegisterSalesOrderDeleted(args.SalesOrder);
        }

        // A reopened sales order is registered through RegisterSalesOrderDeleted, the same call
        // used for an actual deletion.
        public void Notify(SalesOrderReopenedEvent args)
        {
            registry.RegisterSalesOrderDeleted(args.SalesOrder);
        }

        public void Notify(SalesOrderCancelledEvent args)
        {
            registry.RegisterSalesOrderCancelled(args.SalesOrder);
        }

        public void Notify(SalesOrderDeliveryAddressChangedEvent args)
        {
            registry.RegisterSalesOrderDeliveryAddressChangedEvent(args.SalesOrder);
        }

        // Only cancellations whose source is CancellationSource.Ticket are registered.
        // Cancellations that report any other source are ignored by this listener.
        public void Notify(TicketCancelledEvent args)
        {
            if (args.Source == Domain.Documents.CancellationSource.Ticket)
                registry.RegisterTicketCancelled(args.Ticket);
        }

        public void Notify(DeliveryNoteCreatedEvent args)
        {
            registry.RegisterDeliveryNoteCreated(args.DeliveryNote);
        }

        public void Notify(CashTransactionRegisteredEvent args)
        {
            registry.RegisterCashTransaction(args.Transaction);
        }

        public void Notify(SerieLastNumberExternallyUpdatedEvent args)
        {
            registry.RegisterSerieLatNumberExternallyUpdated(args.Serie);
        }

        public void Notify(StockChangeUpdatedEvent args)
        {
            registry.RegisterStockChange(args.StockChange);
        }

        // RegisterPosStatus runs first. The registry's RegisterPosCloseOut method is then passed
        // as a delegate to CloseOut.Apply, so whether and how the close-out is registered depends
        // on Apply.
        public void Notify(DayClosedEvent args)
        {
            registry.RegisterPosStatus(args.OriginPos);
            args.CloseOut.Apply(registry.RegisterPosCloseOut);
        }

        public void Notify(CustomerChangedEvent args)
        {
            registry.RegisterCustomerChanged(args.Customer);
        }

        public void Notify(ProductCategoryAddedEvent args)
        {
            registry.RegisterProductCategoryAdded(args.Product, args.Category);
        }

        public void Notify(ProductCategoryRemovedEvent args)
        {
            registry.RegisterProductCategoryRemoved(args.Product, args.Category);
        }

        // Opening a day only refreshes the POS status. Closing a day also goes through the
        // close-out step.
        public void Notify(DayOpenedEvent args)
        {
            registry.RegisterPosStatus(args.OriginPos);
        }

        public void Notify(InvoiceCreatedEvent args)
        {
            registry.RegisterInvoiceCreated(args.Invoice);
        }

        public void Notify(InvoicePaymentChangedEvent args)
        {
            registry.RegisterInvoicePaymentChanged(args.Invoice);
        }

        public void Notify(TicketPaymentsFrozenEvent args)
        {
            registry.RegisterTicketPaymentsFrozen(args.Ticket);
        }

        public void Notify(SalesOrderFrozenEvent args)
        {
            registry.RegisterSalesOrderFrozen(args.Order);
        }

        public void Notify(DeliveryNoteFrozenEvent args)
        {
            registry.RegisterDeliveryNoteFrozen(args.Note);
        }

        public void Notify(TrainingSessionCompletedEvent args)
        {
            registry.RegisterTrainingSessionCompleted(args.TrainingSession);
        }

        public void Notify(AppointmentChangedEvent args)
        {
            registry.RegisterAppointmentChanged(args.Appointment);
        }

        public void Notify(AppointmentDeletedEvent args)
        {
            registry.RegisterAppointmentDeleted(args.Appointment);
        }

        public void Notify(InvoiceCustomerDataUpdatedEvent args)
        {
            registry.RegisterInvoiceCustomerUpdated(args.Invoice);
        }

        public void Notify(DeliveryNoteCustomerDataUpdatedEvent args)
        {
            registry.RegisterDeliveryNoteCustomerUpdated(args.Note);
        }

        public void Notify(DeliveryNoteCustomerChangedEvent args)
        {
            registry.RegisterDeliveryNoteCustomerChanged(args.Note);
        }

        public void Notify(SalesOrderCustomerChangedEvent args)
        {
            registry.RegisterSalesOrderCustomerChanged(args.Order);
        }

        public void Notify(InvoiceTipAddedEvent args)
        {
            registry.RegisterInvoiceTipAdded(args.Invoice);
        }

        // Clock-in and clock-out both end in RegisterWorkingPeriodChanged with the affected
        // period.
        public void Notify(WorkingPeriodClockedInEvent args)
        {
            registry.RegisterWorkingPeriodChanged(args.Period);
        }

        public void Notify(WorkingPeriodClockedOutEvent args)
        {
            registry.RegisterWorkingPeriodChanged(args.Period);
        }

        // A reopened delivery note is registered through RegisterDeliveryNoteDeleted, the same as
        // the sales order reopen handler.
        public void Notify(DeliveryNoteReopenedEvent args)
        {
            registry.RegisterDeliveryNoteDeleted(args.Note);
        }

        public void Notify(InvoiceProcessedEvent args)
        {
            registry.RegisterInvoiceProcessed(args.Invoice);
        }

        public void Notify(InvoiceUnprocessedEvent args)
        {
            registry.RegisterInvoiceUnprocessed(args.Invoice);
        }

        public void Notify(SalesOrderProcessedEvent args)
        {
            registry.RegisterSalesOrderProcessed(args.Order);
        }

        public void Notify(SalesOrderUnprocessedEvent args)
        {
            registry.RegisterSalesOrderUnprocessed(args.Order);
        }

        public void Notify(DeliveryNoteProcessedEvent args)
        {
            registry.RegisterDeliveryNoteProcessed(args.Note);
        }

        public void Notify(DeliveryNoteUnprocessedEvent args)
        {
            registry.RegisterDeliveryNoteUnprocessed(args.Note);
        }

        public void Notify(DeliveryStatusChangedEvent args)
        {
            registry.RegisterSalesOrderDeliveryStatusChanged(args.SalesOrder);
        }

        // The registry call takes no arguments, so no data from the event is passed on.
        public void Notify(DeliveryPersonBalanceChangedEvent args)
        {
            registry.RegisterDeliveryPersonBalanceChanged();
        }

        public void Notify(SalesOrderDeliveryPersonChangedEvent args)
        {
            registry.RegisterSalesOrderDeliveryPersonChanged(args.Order);
        }

        public void Notify(ScaleSaleItemsUpdatedEvent args)
        {
            registry.RegisterScaleSaleItemsUpdated(args.Items);
        }

        public void Notify(CouponUpdatedEvent args)
        {
            registry.RegisterCouponUpdated(args.Coupon);
        }

        // Companion changes are registered only while the ticket is frozen. Changes on a ticket
        // that is not frozen are dropped by this listener.
        public void Notify(TicketTableCompanionChangedEvent args)
        {
            if(args.Ticket.IsFrozen)
                registry.RegisterTicketTableCompanionsChangedEvent(args.Ticket);
        }

        // The whole collection of delivered orders goes to the registry in one call rather than
        // one call per order.
        public void Notify(SalesOrdersDeliveredEvent args)
        {
            registry.RegisterSalesOrdersDelivered(args.DeliveredOrders);
        }
    }
}
