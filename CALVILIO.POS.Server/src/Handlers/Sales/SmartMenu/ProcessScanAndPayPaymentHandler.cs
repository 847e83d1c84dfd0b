/*
 * Handles a Scan & Pay payment made from the smart menu against an open ticket. Process first
 * registers event reactions: prepared lines and added payments are audited, and printer failures
 * become a PrintError. It then requires Scan & Pay settings on the workplace and loads the
 * configured terminal, user and payment method. The terminal's day must be open. The request
 * sender is overwritten with that terminal and user, and the ticket is loaded for modification and
 * must not be frozen. A payment covering the pending amount prepares and invoices the ticket; a
 * smaller one is only added as a payment.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.Sales.Tickets;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Services.Impl;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu;

public class ProcessScanAndPayPaymentHandler(
    ITicketRepository ticketRepository,
    IWorkplaceRepository workplaceRepository,
    IPosRepository posRepository,
    IUserRepository userRepository,
    IAuditEventDAO auditory,
    IPaymentMethodRepository paymentMethodRepository,
    IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper,
    ICollectAmountFactory collectAmountFactory,
    IInvoiceService invoiceService,
    ICreateDocumentParamsFactory paramsFactory) : AutoCommitMessageHandler<ProcessScanAndPayPaymentRequest>
{
    protected override Bus.Common.Messages.AbstractMessage Process(ProcessScanAndPayPaymentRequest request)
    {
        // The reactions are registered before any domain action, so events raised while preparing,
        // paying or invoicing are audited. Each reaction reads request.Sender when it runs, which
        // by then holds the configured terminal and user.
        On<Domain.Events.TicketLinesPreparedEvent>(
            x => PrepareTicketHandler.AuditTicketsPrepared(auditory, x, request.Sender));

        On<Domain.Events.TicketPaymentAddedEvent>(x => AddTicketPaymentsHandler.AuditPaymentsAdded(auditory, x.Ticket, x.NewPayments, request.Sender));

        // A printer failure event is reported through FailWith as a PrintError carrying the
        // printer's message.
        On<Domain.Events.PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => e.Message = x.ErrorMessage));

        var workplace = workplaceRepository.Get();

        // Every later lookup reads ScanAndPaySettings, so the check must come first.
        CALVILIO.Common.DBC.Check.Ensure(workplace.SmartMenuPaymentSettings.ScanAndPaySettings != null, "Scan & Pay tiene que estar habilitado");

        var pos = GetPos(workplace);

        var user = GetUser(workplace);

        var paymentMethod = GetPaymentMethod(workplace);

        // This must come before GetTicketToClose, which loads the ticket using Sender.PosId, and
        // before CloseTicket, which passes the sender to the invoice service.
        UpdateSender(request.Sender, pos, user);

        var ticket = GetTicketToClose(request);

        // The payment DTO is built up front but only used on the partial-payment branch.
        var paymentDTO = CreateDocumentParamsFactory.ToPaymentDTO(paymentMethod, request.PaidAmount, request.TipAmount, request.GetCardTransaction(), string.Empty, customerTypeMapper);

        // With 20.00 pending, a payment of 20.00 (or more) prepares and invoices the ticket, while
        // 15.00 adds a 15.00 payment and leaves the ticket open.
        if (request.PaidAmount >= ticket.PendingAmount)
        {
            // Si ya se ha pagado la totalidad del ticket, entonces se envia todo a cocina
            PrepareTicket(ticket, pos, user);

            CloseTicket(request.Sender, ticket, request);
        }
        else
        {
            // Si solo se ha pagado parte del ticket, entonces se añade el pago pero no se envía a cocina
            AddPayment(ticket, pos, request.PaidAmount, paymentDTO);
        }

        return new ProcessScanAndPayPaymentResponse();
    }

    private void AddPayment(Ticket ticket, PosBase pos, decimal prepayAmount, PaymentDTO payment)
    {
        // The payment timestamp is the current system time truncated to whole seconds.
        AddTicketTablePaymentHandler.AddPayment(ticket, pos, SystemTime.NowTruncToSeconds(), prepayAmount, payment, collectAmountFactory);
    }

    private void PrepareTicket(Ticket ticket, PosBase pos, User user)
    {
        // Lines are sent for preparation only when the configured terminal uses automatic
        // preparation; otherwise this step does nothing.
        if (pos.UseAutomaticPreparation)
        {
            Ticket.Prepare(pos, user, ticket.AsArray());
        }
    }

    private void CloseTicket(Bus.Common.DTOs.SenderDTO sender, Ticket ticket, ProcessScanAndPayPaymentRequest request)
    {
        // The invoice is created from the ticket id, with invoice parameters built from the paid
        // and tip amounts and the card transaction data of the request.
        invoiceService.CreateFromTicket(sender, ticket.Id,
            paramsFactory.InvoiceParamsFromScanAndPay(new InvoiceParamsFromSmartMenuDTO()
            {
                PaidAmount = request.PaidAmount,
                TipAmount = request.TipAmount,
                UPayTransactionData = request.UPayTransactionData,
                AdyenTransactionData = request.AdyenTransactionData
            })
        );
    }

    private PaymentMethod GetPaymentMethod(Workplace workplace)
    {
        return paymentMethodRepository.FindById(workplace.SmartMenuPaymentSettings.ScanAndPaySettings.PaymentMethodId);
    }

    private void UpdateSender(Bus.Common.DTOs.SenderDTO sender, PosBase pos, User user)
    {
        sender.PosId = pos.Id;
        sender.PosName = pos.Name;
        sender.UserId = user.Id;
        sender.UserName = user.Name;
    }

    private PosBase GetPos(Workplace workplace)
    {
        var pos = posRepository.FindById(workplace.SmartMenuPaymentSettings.ScanAndPaySettings.PosId);

        // A terminal whose day is not opened stops the whole payment with a localized
        // DomainException naming it.
        if (!pos.IsDayOpened)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_POS_IS_NOT_OPENED, pos.Name));
        }

        return pos;
    }

    private User GetUser(Workplace workplace)
    {
        return userRepository.FindById(workplace.SmartMenuPaymentSettings.ScanAndPaySettings.UserId);
    }

    private Ticket GetTicketToClose(ProcessScanAndPayPaymentRequest request)
    {
        var ticket = ticketRepository.GetForModification(request.TicketGlobalId, request.Sender.PosId);

        // A frozen ticket cannot take the payment, so a localized DomainException is raised before
        // anything is changed.
        if (ticket.IsFrozen)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_FROZEN_TICKET));
        }

        return ticket;
    }
}
