/*
 * Accepts every upload-registration call that IUploadMessageRegistry defines and discards it: each
 * method body is empty, so nothing is stored, queued or sent, and no argument is read. Code given
 * this registry can call any Register method in any order, any number of times, and see no effect.
 * The class holds no state, so calls from several threads don't interact.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Hub.Impl
{
    /// <summary>
    /// Holds no fields, so one instance behaves the same as any other and needs no setup before its
    /// Register methods are called.
    /// </summary>
    public class NullUploadMessageRegistry : IUploadMessageRegistry
    {
        /// <summary>
        /// The manager passed in is neither stored nor called, so registrations made later through
        /// this instance never reach it, and passing null does nothing different.
        /// </summary>
        public void SetIndependentMessageRegistryManager(IIndependentMessagesRegistryManager independentMessagesManager)
        {
            // Implementación vacía
        }

        /// <summary>
        /// The ticket isn't dereferenced, so a null ticket passes through without an exception, as
        /// with every reference parameter in this class.
        /// </summary>
        public void RegisterTicketFrozen(Ticket ticket)
        {
        }

        /// <summary>
        /// Null, empty and duplicate ids are all handled alike, since the array is never read.
        /// </summary>
        public void RegisterPreparationCompleted(int[] ticketLineIds)
        {
        }

        /// <summary>
        /// newPayments is never enumerated, so a lazily built sequence handed in here never runs
        /// its query or its side effects.
        /// </summary>
        public void RegisterTicketPayments(Ticket ticket, IEnumerable<DocumentPayment> newPayments)
        {
        }

        public void RegisterPosStatus(PosBase pos)
        {
        }

        public void RegisterSystemCloseOut(SystemCloseOut closeOut, Workplace workplace)
        {
        }

        public void RegisterSalesOrderCreated(SalesOrder order)
        {
        }

        public void RegisterSalesOrderDeleted(SalesOrder order)
        {
        }

        public void RegisterSalesOrderCancelled(SalesOrder order)
        {
        }

        public void RegisterTicketCancelled(Ticket ticket)
        {
        }

        public void RegisterDeliveryNoteCreated(DeliveryNote deliveryNote)
        {
        }

        public void RegisterCashTransaction(CashTransaction transaction)
        {
        }

        public void RegisterStockChange(StockChange stockChange)
        {
        }

        public void RegisterPosCloseOut(PosCloseOut closeOut)
        {
        }

        public void RegisterCustomerChanged(Customer customer)
        {
        }

        public void RegisterProductCategoryAdded(ProductBase product, Category category)
        {
        }

        public void RegisterProductCategoryRemoved(ProductBase product, Category category)
        {
        }

        /// <summary>
        /// As with newPayments, the events sequence isn't enumerated, so audit events passed here
        /// are dropped rather than buffered.
        /// </summary>
        public void RegisterAuditEvents(IEnumerable<AuditEventDTO> events)
        {
        }

        public void RegisterOccupancyStats()
        {
        }

        public void RegisterInvoiceCreated(Invoice invoice)
        {
        }

        public void RegisterInvoicePaymentChanged(Invoice invoice)
        {
        }

        public void RegisterInvoiceTipAdded(Invoice invoice)
        {
        }

        public void RegisterTicketPaymentsFrozen(Ticket ticket)
        {
        }

        public void RegisterSalesOrderFrozen(SalesOrder order)
        {
        }

        public void RegisterDeliveryNoteFrozen(DeliveryNote note)
        {
        }

        public void RegisterTrainingSessionCompleted(TrainingSession trainingSession)
        {
        }

        public void RegisterSerieLatNumberExternallyUpdated(Serie serie)
        {
        }

        public void RegisterDeliveryNoteDeleted(DeliveryNote deliveryNote)
        {
        }

        public void RegisterAppointmentChanged(Appointment appointment)
        {
        }

        public void RegisterAppointmentDeleted(Appointment appointment)
        {
        }

        public void RegisterInvoiceCustomerUpdated(Invoice invoice)
        {
        }

        public void RegisterDeliveryNoteCustomerUpdated(DeliveryNote note)
        {
        }

        public void RegisterDeliveryNoteCustomerChanged(DeliveryNote note)
        {
        }

        public void RegisterSalesOrderCustomerChanged(SalesOrder order)
        {
        }

        public void RegisterWorkingPeriodChanged(WorkingPeriod period)
        {
        }

        public void RegisterInvoiceProcessed(Invoice invoice)
        {
        }

        public void RegisterInvoiceUnprocessed(Invoice invoice)
        {
        }

        public void RegisterSalesOrderProcessed(SalesOrder order)
        {
        }

        public void RegisterSalesOrderUnprocessed(SalesOrder order)
        {
        }

        public void RegisterDeliveryNoteProcessed(DeliveryNote note)
        {
        }

        public void RegisterDeliveryNoteUnprocessed(DeliveryNote note)
        {
        }

        public void RegisterSalesOrderDeliveryStatusChanged(SalesOrder salesOrder)
        {
        }

        public void RegisterDeliveryPersonBalanceChanged()
        {
        }

        public void RegisterSalesOrderDeliveryPersonChanged(SalesOrder salesOrder)
        {
        }

        /// <summary>
        /// The items array is left untouched, so changing or reusing it after the call affects
        /// nothing here.
        /// </summary>
        public void RegisterScaleSaleItemsUpdated(ScaleSaleItem[] items)
        {
        }

        public void RegisterCouponUpdated(Coupon coupon)
        {
        }

        public void RegisterSalesOrderDeliveryAddressChangedEvent(SalesOrder order)
        {
        }

        public void RegisterTicketTableCompanionsChangedEvent(Ticket ticket)
        {
        }

        public void RegisterVerifactuDataUpdated(Invoice invoice)
        {
        }

        /// <summary>
        /// The delivered orders are not read, so an empty array and a null one end the same way.
        /// </summary>
        public void RegisterSalesOrdersDelivered(SalesOrder[] deliveredOrders)
        {
        }
    }
}
