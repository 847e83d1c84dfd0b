/*
 * Creates, refunds, reopens, converts and re-pays invoices. Each operation loads its source
 * document (a sales order, a ticket, delivery notes or an invoice) from a repository and runs
 * guard checks. It then hands the change to the Invoice domain methods and registers audit events
 * built from the result. Shared private guards check series access against the user's trainee
 * flag, stop web-admin changes that touch delivery-person balance payment methods, and check the
 * business day before payments change. Where guards run, they come before the domain call, so a
 * failing check throws before any document is produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;
using MachineType = CALVILIO.POS.Bus.Common.DTOs.MachineType;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Services.Impl;

public partial class InvoiceService(
    ISalesOrderRepository salesOrderRepository,
    ICustomerRepository customerRepository,
    IAuditEventDAO audit,
    ITicketRepository ticketRepository,
    IPreparationCounterRepository preparationCounterRepository,
    IDeliveryNoteRepository deliveryNoteRepository,
    IInvoiceRepository invoiceRepository,
    IPosRepository posRepository,
    ISystemCloseOutRepository systemCloseOutRepository,
    ISerieRepository serieRepository
    ) : IInvoiceService
{
    public Invoice CreateFromOrder(SenderDTO sender, int orderId, CreateInvoiceParams @params)
    {
        // The series and admin checks both read the loaded order: its series name and its existing
        // payments join the checks on the new payment list.
        var order = salesOrderRepository.GetById(orderId);
        EnsureCanHandleSeries(@params.User, order.SerialNumber.SerieName);
        EnsureCanBeCreatedFromAdmin(sender.MachineType, @params.Payments, order.Payments);

        // The chosen customer goes through GetValueOrThrow with a localized message. The ticket's
        // tax id is refreshed only when that customer is the one already on the order's ticket. A
        // different customer leaves the ticket untouched.
        if (@params.Customer.GetValueOrThrow(Localize.Text(Res.Msg.MSG_CHECK_CUSTOMER_TO_CREATE_INVOICE)).Id == order.Ticket.Customer.Id)
        {
            order.Ticket.UpdateCustomerCifIfNeeded(@params.DocumentType, customerRepository);
        }

        var invoice = Invoice.Create(@params, order);

        // This must run after Invoice.Create because it reads the new invoice's items. For
        // anything but a delivery-note invoice, it expects exactly one ticket.
        ApplyDeliverySettingsToInvoicedOrder(invoice);

        // The close-order audit reads order.PendingAmount after the invoice was created, so it
        // records the order as it stands after invoicing.
        audit.Register(Audit.Event(AuditEventType.SalesOrder_Close, sender, order.Ticket.GlobalId)
            .Text(Res.Msg.MSG_CLOSE_SALES_ORDER, order.SerialNumber, Audit.String(order.Ticket.Customer), order.PendingAmount)
            .Details(Audit.Details(order)));

        return invoice;
    }

    public Invoice CreateFromTicket(SenderDTO sender, int ticketId, CreateInvoiceParams @params)
    {
        var ticket = ticketRepository.GetForModification(ticketId, sender.PosId);

        ticket.UpdateCustomerCifIfNeeded(@params.DocumentType, customerRepository);

        // The preparation number is set on the ticket before Invoice.Create, so the invoice is
        // built from a ticket that already carries it when the origin POS needs one.
        preparationCounterRepository.SetPreparationNumberIfNeeded(ticket, @params.OriginPos);

        var invoice = Invoice.Create(@params, ticket);

        AuditInvoiceCreated(sender, invoice);

        return invoice;
    }

    public Invoice CreateFromNotes(SenderDTO sender, int[] noteIds, CreateInvoiceParams @params)
    {
        // The notes are materialized once because the same set is enumerated four times: for
        // series names, for payments, for ticket updates and for Invoice.Create.
        var notes = deliveryNoteRepository.FindByIds(noteIds).ToArray();
        EnsureCanHandleSeries(@params.User, notes.Select(note => note.SerialNumber.SerieName).ToArray());
        EnsureCanBeCreatedFromAdmin(sender.MachineType, @params.Payments, notes.SelectMany(x => x.Payments));
        // Every note's ticket gets the same tax-id update for the requested document type before
        // the combined invoice is created.
        notes.Select(x => x.Ticket).ToList().ForEach(ticket => ticket.UpdateCustomerCifIfNeeded(@params.DocumentType, customerRepository));

        var invoice = Invoice.Create(@params, notes);

        AuditInvoiceCreated(sender, invoice);

        return invoice;
    }

    public Invoice RefundFromInvoice(SenderDTO sender, int invoiceId, CreateRefundParams @params)
    {
        var invoice = invoiceRepository.FindById(invoiceId);
        EnsureCanHandleSeries(@params.User, invoice.SerialNumber.SerieName);
        // No previous payments are passed, so only the refund's own payment methods can trigger
        // the web-admin delivery-balance block.
        EnsureCanBeCreatedFromAdmin(sender.MachineType, @params.Payments, Enumerable.Empty<DocumentPayment>());

        var refund = Invoice.Refund(@params, invoice);

        // First() throws InvalidOperationException if the refund reports no ticket global ids. The
        // audit entry is keyed to the first ticket only.
        audit.Register(Audit.Event(AuditEventType.Ticket_Refund, sender, refund.GetTicketGlobalIds().First())
            .Text(Res.Msg.MSG_REFUND_CREATED, Audit.String(refund), Audit.String(refund.RelatedInvoice))
            .Details(Audit.Details(refund.Payments)));

        return refund;
    }

    public Invoice RefundFromTicket(SenderDTO sender, int ticketId, CreateRefundParams @params)
    {
        var ticket = ticketRepository.GetForModification(ticketId, sender.PosId);

        // A refund straight from a ticket has a series to check only when it points at a related
        // invoice. Without one, the series check is skipped.
        if (@params.RelatedInvoice != null)
        {
            EnsureCanHandleSeries(@params.User, @params.RelatedInvoice.SerialNumber.SerieName);
        }

        preparationCounterRepository.SetPreparationNumberIfNeeded(ticket, @params.OriginPos);

        var refund = Invoice.Refund(@params, ticket);

        audit.Register(Audit.Event(AuditEventType.Ticket_Refund, sender, refund.GetTicketGlobalIds().First())
            .Text(Res.Msg.MSG_REFUND_CREATED_WITHOUT_INVOICE, Audit.String(refund), Audit.String(ticket))
            .Details(Audit.Details(refund.Payments)));

        return refund;
    }

    public Invoice RefundFromNotes(SenderDTO sender, int[] noteIds, CreateRefundParams @params)
    {
        var notes = deliveryNoteRepository.FindByIds(noteIds);
        EnsureCanHandleSeries(@params.User, notes.Select(note => note.SerialNumber.SerieName).ToArray());
        EnsureCanBeCreatedFromAdmin(sender.MachineType, @params.Payments, notes.SelectMany(x => x.Payments));

        var refund = Invoice.Refund(@params, notes);

        audit.Register(Audit.Event(AuditEventType.Ticket_Refund, sender, refund.GetTicketGlobalIds().First())
            .Text(Res.Msg.MSG_REFUND_CREATED_FROM_DEVLIERY_NOTES_INVOICE, Audit.String(refund))
            .Details(Audit.Details(refund.Payments)));

        return refund;
    }

    public Invoice RefundFromSalesOrder(SenderDTO sender, int orderId, CreateRefundParams @params)
    {
        var order = salesOrderRepository.GetById(orderId);
        EnsureCanHandleSeries(@params.User, order.SerialNumber.SerieName);

        var refund = Invoice.Refund(@params, order);

        audit.Register(Audit.Event(AuditEventType.Ticket_Refund, sender, refund.GetTicketGlobalIds().First())
            .Text(Res.Msg.MSG_REFUND_CREATED_FROM_SALES_ORDER_INVOICE, Audit.String(refund), Audit.String(order))
            .Details(Audit.Details(refund.Payments)));

        return refund;
    }

    public Ticket Reopen(SenderDTO sender, int invoiceId, ReopenInvoiceParams @params)
    {
        var invoice = invoiceRepository.FindById(invoiceId);

        // Only invoices holding a single ticket can be reopened. The invoice's training status
        // must also match the user's trainee flag, which is the same rule EnsureCanHandleSeries
        // applies by series name.
        Check.Require(invoice.ContentType == InvoiceContentType.SingleTicket, "No se pueden reabrir facturas que no sean de un sólo ticket");
        Check.Require(invoice.IsForTraining(serieRepository) == @params.User.IsTrainee, "No se puede reabrir una factura de formación con un usuario que no es de formación o viceversa.");

        // The handler is registered before Invoice.Reopen runs, so the refund that the reopen
        // raises through InvoiceCreatedEvent is audited with its related invoice.
        DomainEvents.Register<InvoiceCreatedEvent>(x => audit.Register(Audit.Event(AuditEventType.Ticket_Refund, sender, x.Invoice.GetTicketGlobalIds().First())
                .Text(Res.Msg.MSG_REFUND_CREATED_FROM_REOPEN, Audit.String(x.Invoice), Audit.String(x.Invoice.RelatedInvoice))
                .Details(Audit.Details(x.Invoice.Payments))));

        var newTicket = Invoice.Reopen(@params, invoice);

        // The reopen event is keyed to the original invoice's first ticket. It records the sale
        // center and location of the new ticket that was returned.
        audit.Register(Audit.Event(AuditEventType.Ticket_Reopen, sender, invoice.GetTicketGlobalIds().First())
            .Text(Res.Msg.MSG_REFUND_REOPENED, Audit.String(invoice), newTicket.Location.SaleCenterName, newTicket.Location.SaleLocationName));

        audit.Register(Audit.Event(AuditEventType.Ticket_FromInvoice, sender, newTicket.GlobalId)
            .Text(Res.Msg.MSG_TICKET_CREATED_FROM_INVOICE, Audit.String(newTicket), Audit.String(invoice)));

        return newTicket;
    }

    public Invoice ConvertToStandard(SenderDTO sender, int invoiceId, ConvertToStandardParams @params)
    {
        var invoice = invoiceRepository.FindById(invoiceId);
        EnsureCanHandleSeries(@params.User, invoice.SerialNumber.SerieName);
        // Only basic invoice types can be converted. Other types fail the requirement before the
        // domain conversion runs.
        Check.Require(invoice.Type.IsBasic(), "Sólo se pueden convertir a facturas nominativas facturas no nominativas");

        var invoiceToConvert = Invoice.ConvertToStandard(@params, invoice);

        // The conversion may return a refund document rather than a standard invoice. The branch
        // picks the refund audit or the conversion audit based on the returned type.
        if (invoiceToConvert.Type.IsRefund())
        {
            audit.Register(Audit.Event(AuditEventType.Ticket_Refund, sender, invoiceToConvert.GetTicketGlobalIds().First())
                .Text(Res.Msg.MSG_REFUND_CREATE_TO_CONVERT_TO_STANDARD_INVOICE, Audit.String(invoiceToConvert), Audit.String(invoiceToConvert))
                .Details(Audit.Details(invoiceToConvert.Payments)));
        }
        else
        {
            audit.Register(Audit.Event(AuditEventType.Ticket_Invoice, sender, invoiceToConvert.GetTicketGlobalIds().First())
                .Text(Res.Msg.MSG_INVOICE_CONVERTED_TO_STANDARD, Audit.String(invoiceToConvert), Audit.String(invoice))
                .Details(Audit.Details(invoiceToConvert.Payments)));
        }

        return invoiceToConvert;
    }

    public Invoice ChangePayments(SenderDTO sender, int invoiceId, CreateInvoiceParams @params)
    {
        var invoice = invoiceRepository.FindById(invoiceId);

        // The business-day check runs first and applies only when the sender has a POS id. The
        // web-admin payment check runs after it.
        EnsureChangePaymentCanBeExecutedInPos(sender.PosId, invoice);

        EnsureCanBeCreatedFromAdmin(sender.MachineType, @params.Payments, invoice.Payments);

        invoice.ChangePayments(@params);

        audit.Register(Audit.Event(AuditEventType.Ticket_ChangePayment, sender, invoice.GetTicketGlobalIds().First())
            .Text(Res.Msg.MSG_TICKET_PAYMENT_CHANGED, Audit.String(invoice))
            .Details(Audit.Details(invoice.Payments)));

        return invoice;
    }

    /// <summary>
    /// Senders other than web admin return at once. For web admin, the method throws a localized
    /// DomainException when any payment method among the new or previous payments is flagged for
    /// delivery-person balance. For example, re-paying by card an invoice first paid with such a
    /// method still throws, because the old method counts too.
    /// </summary>
    private void EnsureCanBeCreatedFromAdmin(MachineType machineType, IEnumerable<CollectAmount> newPayments, IEnumerable<DocumentPayment> previousPayments)
    {
        if (machineType != MachineType.WebAdmin)
        {
            return;
        }

        // Concatenating both lists means a flagged method on either side blocks the change.
        var paymentMethodsAffectDeliveryPersonBalance = newPayments
            .Select(x => x.Method)
            .Concat(previousPayments.Select(x => x.Method))
            .Any(x => x.UseAsDeliveryPersonBalance);

        if (paymentMethodsAffectDeliveryPersonBalance)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_MODIFY_PAYMENTS_FROM_ADMIN_WHEN_PAYMENT_AFFECTS_DELIVERY_PERSON_BALANCE));
        }
    }

    private void EnsureChangePaymentCanBeExecutedInPos(int? posId, Invoice invoice)
    {
        if (!posId.HasValue)
        {
            return;
        }

        var pos = posRepository.FindById(posId.Value);
        // The business day comes from the current close-out of the POS's workplace. The nullable
        // cast lets a missing close-out reach CanChangePaymentsOn as an absent date rather than
        // DateTime's default value.
        var businessDay = systemCloseOutRepository
            .GetCurrentBy(pos.Workplace)
            .ToMaybe()
            .Convert(x => (DateTime?)x.BusinessDay)
            .GetValueOr();

        // CanChangePaymentsOn supplies the reason, which is appended to the failure message raised
        // by Check.Ensure.
        Check.Ensure(invoice.CanChangePaymentsOn(businessDay, out var errorMessage), $"No se puede cambiar la forma de pago. {errorMessage}");
    }

    private void AuditInvoiceCreated(SenderDTO sender, Invoice invoice)
    {
        // The close event is keyed to the first item's ticket global id and records the invoice's
        // net amount. It also carries its payments as details.
        audit.Register(Audit.Event(AuditEventType.Ticket_Close, sender, invoice.Items.First().TicketGlobalId)
                .Text(Res.Msg.MSG_TICKET_CLOSED, Audit.String(invoice), invoice.Amount.Net)
                .Details(Audit.Details(invoice.Payments)));

        // A second event is logged when the POS's current amount is below zero after this invoice,
        // so cash shortfalls can be traced to the ticket that caused them.
        if (invoice.Pos.CurrentAmount < 0)
        {
            audit.Register(Audit.Event(AuditEventType.POS_NegativeAmount, sender)
                .Text(Res.Msg.MSG_NEGATIVE_AMOUNT_CAUSED_BY_CLOSED_TICKET, Audit.String(invoice.Pos), invoice.Pos.CurrentAmount, Audit.String(invoice)));
        }
    }

    private void ApplyDeliverySettingsToInvoicedOrder(Invoice invoice)
    {
        // Delivery-note invoices are skipped because they do not map to a single ticket with a
        // take-out order.
        if (invoice.ContentType == InvoiceContentType.DeliveryNotes)
        {
            return;
        }

        // Single() throws unless the invoice holds exactly one item. The Cast throws if that item
        // is not a Ticket.
        GetTakeOutSalesOrder(invoice.Items.Cast<Ticket>().Single())
            .Apply(order =>
            {
                if (!order.IsTakeOut())
                {
                    return;
                }

                order.Pos.Workplace.GetTakeOutSettings(order.Type)
                    .Apply(settings =>
                    {
                        if (!settings.InvoicedOrderStatus.HasValue)
                        {
                            return;
                        }

                        // The status comes from the workplace's take-out settings for this order
                        // type. When the settings give no invoiced status, the order is left
                        // unchanged.
                        order.SetStatus(settings.InvoicedOrderStatus.Value);
                        // DeliveryStatus is re-read after SetStatus. Preparing the ticket happens
                        // only when the configured status is Prepared and the order actually ended
                        // up Prepared.
                        if (settings.InvoicedOrderStatus == DeliveryStatus.Prepared &&
                            order.DeliveryStatus == DeliveryStatus.Prepared)
                        {
                            Ticket.Prepare(order.Pos, order.User, order.Ticket.AsArray());
                        }
                    });
            });
    }

    private Maybe<SalesOrder> GetTakeOutSalesOrder(Ticket ticket)
    {
        var order = salesOrderRepository.GetByTicketId(ticket.Id);

        // A missing order and a standard order both give an empty result. Only non-standard orders
        // reach the IsTakeOut check in the caller.
        if (order == null || order.Type == SalesOrderType.Standard)
        {
            return Maybe<SalesOrder>.Empty;
        }

        return order;
    }

    /// <summary>
    /// Training series are for trainee users only, and the other series for the rest.
    /// </summary>
    private void EnsureCanHandleSeries(User user, params string[] serieNames)
    {
        // Distinct looks up each series once; for example, notes in series A, A and B cause two
        // lookups. Names FindByName does not resolve are dropped, and every series that is found
        // must match the user's trainee flag.
        foreach (var serie in serieNames.Distinct().Select(serieRepository.FindByName).Where(x => x != null))
            CALVILIO.Common.DBC.Check.Require(serie.IsForTraining == user.IsTrainee, string.Format("El usuario {0} no puede usar la serie {1}", user.Name, serie.Name));
    }
}
