/*
 * Keeps a running balance per delivery person and workplace of money taken through payment methods
 * flagged UseAsDeliveryPersonBalance. The Register methods receive invoices, refunds, payment
 * edits and delivery person changes. Each one adds or reverses, through the DAO, the net amount
 * (paid minus change) of each flagged payment. Each raises DeliveryPersonBalanceChangedEvent when
 * a flagged payment was involved, or on every call in the case of RegisterBalanceDelta. All of
 * them except RegisterBalanceDelta do nothing unless IfEnabled finds the delivery module switched
 * on.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using System;
using System.Linq;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class DeliveryPersonBalanceService : IDeliveryPersonBalanceService
    {
        readonly IDeliveryPersonBalanceDAO dao;
        readonly ISalesOrderRepository salesOrderRepository;
        readonly IInvoiceRepository invoiceRepository;
        readonly ServerSettings settings;

        public DeliveryPersonBalanceService(
            IDeliveryPersonBalanceDAO dao,
            ISalesOrderRepository salesOrderRepository,
            IInvoiceRepository invoiceRepository,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.dao = dao;
            this.salesOrderRepository = salesOrderRepository;
            this.invoiceRepository = invoiceRepository;
            // Settings are loaded only once, here; IfEnabled tests this object, not the store.
            settings = settingsStore.Load();
        }

        public void RegisterInvoiceCreated(Invoice invoice)
        {
            IfEnabled(() =>
            {
                // The related invoice is tried when the invoice itself yields no delivery person.
                // Each flagged payment adds its net amount: paid 50 with change 7.50 adds 42.50.
                var deliveryPerson = GetDeliveryPerson(invoice) ?? GetDeliveryPerson(invoice.RelatedInvoice);

                if (deliveryPerson == null)
                    return;

                var payments = invoice.Payments.Where(p => p.Method.UseAsDeliveryPersonBalance).ToArray();
                payments.Each(p => dao.AddBalance(invoice.Pos.Workplace.Id, deliveryPerson.Id, p.PaidAmount - p.ChangeAmount));

                if (payments.Any())
                {
                    DomainEvents.Raise(new DeliveryPersonBalanceChangedEvent());
                }
            });
        }

        public void RegisterRefundCreated(Invoice invoice)
        {
            IfEnabled(() =>
            {
                // A refund takes its delivery person only from the invoice it refers to. Its
                // amounts are added with the sign they carry and are not negated here.
                var deliveryPerson = GetDeliveryPerson(invoice.RelatedInvoice);

                if (deliveryPerson == null)
                    return;

                var payments = invoice.Payments.Where(p => p.Method.UseAsDeliveryPersonBalance).ToArray();
                payments.Each(p => dao.AddBalance(invoice.Pos.Workplace.Id, deliveryPerson.Id, p.PaidAmount - p.ChangeAmount));

                if (payments.Any())
                {
                    DomainEvents.Raise(new DeliveryPersonBalanceChangedEvent());
                }
            });
        }

        public void RegisterInvoicePaymentChanged(Invoice invoice, DocumentPayment[] originalLastPayments)
        {
            IfEnabled(() =>
            {
                var deliveryPerson = GetDeliveryPerson(invoice);
                if (deliveryPerson == null)
                    return;

                // borrar pagos originales
                var originalPayments = originalLastPayments.Where(p => p.Method.UseAsDeliveryPersonBalance).ToArray();
                // Old flagged payments are reversed before the new ones are added, so the balance
                // moves by the difference. For example, old 30 and new 20, both without change,
                // give -30 then +20, a net -10.
                originalPayments.Each(p => dao.AddBalance(invoice.Pos.Workplace.Id, deliveryPerson.Id, -(p.PaidAmount - p.ChangeAmount)));

                // crear pagos nuevos
                var payments = invoice.Payments.Where(p => p.Method.UseAsDeliveryPersonBalance).ToArray();
                payments.Each(p => dao.AddBalance(invoice.Pos.Workplace.Id, deliveryPerson.Id, p.PaidAmount - p.ChangeAmount));

                if (payments.Any() || originalPayments.Any())
                {
                    DomainEvents.Raise(new DeliveryPersonBalanceChangedEvent());
                }
            });
        }

        public void RegisterDeliveryPersonChanged(SalesOrder order, User oldDeliveryPerson, User newDeliveryPerson)
        {
            IfEnabled(() =>
            {
                // An order whose ticket has no invoice has touched no balance, so there is nothing
                // to move.
                var invoice = invoiceRepository.FindByTicketId(order.Ticket.Id);
                if (invoice == null)
                    return; // pedido no facturado

                var payments = invoice.Payments.Where(p => p.Method.UseAsDeliveryPersonBalance).ToArray();
                payments.Each(p =>
                {
                    // The net amount moves from the old person to the new one, and a null on
                    // either side skips that half. This path does not use GetDeliveryPerson, so
                    // its delivery notes and User.Null checks are not applied.
                    if (oldDeliveryPerson != null)
                    {
                        dao.AddBalance(invoice.Pos.Workplace.Id, oldDeliveryPerson.Id, -(p.PaidAmount - p.ChangeAmount));
                    }
                    if (newDeliveryPerson != null)
                    {
                        dao.AddBalance(invoice.Pos.Workplace.Id, newDeliveryPerson.Id, p.PaidAmount - p.ChangeAmount);
                    }
                });

                if (payments.Any())
                {
                    DomainEvents.Raise(new DeliveryPersonBalanceChangedEvent());
                }
            });
        }

        /// <summary>
        /// Not gated by IfEnabled: the delta is applied and the event raised on every call,
        /// whatever the settings.
        /// </summary>
        public void RegisterBalanceDelta(Workplace workplace, User user, decimal deltaAmount)
        {
            dao.AddBalance(workplace.Id, user.Id, deltaAmount);
            DomainEvents.Raise(new DeliveryPersonBalanceChangedEvent());
        }

        public decimal GetBalance(Workplace workplace, User user)
        {
            return dao.GetBalance(workplace.Id, user.Id);
        }

        private void IfEnabled(Action action)
        {
            // Both must hold: an installation type other than the enum's default value, and
            // EnableDeliveryModule set.
            if (settings.InstallationType != default(InstallationType) && settings.EnableDeliveryModule)
            {
                action();
            }
        }

        private User GetDeliveryPerson(Invoice invoice)
        {
            if (invoice == null)
                return null;

            // Invoices whose content is delivery notes yield no delivery person.
            if (invoice.ContentType == InvoiceContentType.DeliveryNotes)
                return null;

            // Expects exactly one item, since Single throws on none or several. A DeliveryPerson
            // equal to User.Null counts as none.
            var salesOrder = salesOrderRepository.GetByTicketId(invoice.Items.Single().TicketId);
            if (salesOrder == null)
                return null;

            if (!Equals(salesOrder.DeliveryPerson, User.Null))
                return salesOrder.DeliveryPerson;

            return null;
        }
    }
}
