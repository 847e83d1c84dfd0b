/*
 * Applies a payment from an integration service to an open ticket. The ticket is loaded for
 * modification, and the request's Sender is overwritten with the user and POS looked up from its
 * ids. Then either a payment is added, leaving the ticket open, or the ticket is closed into an
 * invoice. The resulting ticket or invoice model is serialized as XML or JSON, according to the
 * requested format.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.Sales.Tickets;
using CALVILIO.POS.Server.IntegrationServices.Impl;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Services.Impl;
using CALVILIO.Stack.Persistence;
using System;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
    public class ProcessPaymentHandler : AutoCommitMessageHandler<ProcessPaymentRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IPaymentMethodRepository paymentMethodRepository;
        private readonly ICreateDocumentParamsFactory paramsFactory;
        private readonly IInvoiceService invoiceService;
        private readonly ICollectAmountFactory paymentsMapper;
        private readonly IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper;
        private readonly IAuditEventDAO auditory;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;

        public ProcessPaymentHandler(ITicketRepository ticketRepository, IPaymentMethodRepository paymentMethodRepository, ICreateDocumentParamsFactory paramsFactory, IPosRepository posRepository, ICollectAmountFactory paymentsMapper, IAuditEventDAO auditory, IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper, IInvoiceService invoiceService, IUserRepository userRepository)
        {
            this.ticketRepository = ticketRepository;
            this.paymentMethodRepository = paymentMethodRepository;
            this.paramsFactory = paramsFactory;
            this.posRepository = posRepository;
            this.paymentsMapper = paymentsMapper;
            this.auditory = auditory;
            this.customerTypeMapper = customerTypeMapper;
            this.invoiceService = invoiceService;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(ProcessPaymentRequest request)
        {
            var result = string.Empty;
            // Guid.Parse throws FormatException if TicketGlobalId is not a GUID, before any other
            // work is done.
            var ticket = ticketRepository.GetForModification(Guid.Parse(request.TicketGlobalId), request.PosId);
            // Runs before either branch, so the invoice and audit entries carry the looked-up user
            // and POS names rather than those sent by the caller.
            UpdateSender(request);
            // Example: with a pending amount of 50, an Amount of 30 adds a payment, while 50 or
            // more closes the ticket unless KeepOpen is set.
            if (request.KeepOpen || request.Amount < ticket.PendingAmount)
            {
                result = AddPayment(ticket, request);
            }
            else
            {
                result = CloseTicket(ticket, request);
            }

            return new ProcessPaymentResponse { Data = result };
        }

        /// <summary>
        /// FindById results are dereferenced directly, so an unknown UserId or PosId fails here.
        /// </summary>
        private void UpdateSender(ProcessPaymentRequest request)
        {
            var user = userRepository.FindById(request.UserId);
            var pos = posRepository.FindById(request.PosId);
            request.Sender.UserId = user.Id;
            request.Sender.UserName = user.Name;
            request.Sender.PosId = pos.Id;
            request.Sender.PosName = pos.Name;
        }

        private string CloseTicket(Ticket ticket, ProcessPaymentRequest request)
        {
            // The invoice parameters use PaidAmount, TipAmount, the payment method and extra
            // information; the request's Amount is not passed on this path.
            CreateInvoiceParams @params = paramsFactory.InvoiceParamsFromIntegrationServicesTicket(new InvoiceParamsFromIntegrationServicesTicketDTO
            {
                PaidAmount = request.PaidAmount,
                PaymentMethodId = request.PaymentMethodId,
                TipAmount = request.TipAmount,
                ExtraInformation = request.ExtraInformation
            }, request.PosId, request.UserId);

            // The invoice is created by invoiceService from the ticket id, and its model is what
            // the caller receives.
            var invoice = invoiceService.CreateFromTicket(request.Sender, ticket.Id, @params).ToModel();

            return Serialize(request.Format, invoice);
        }

        private string AddPayment(Ticket ticket, ProcessPaymentRequest request)
        {
            var pos = posRepository.FindById(request.PosId);
            // Builds a single payment from the method, the paid and tip amounts and the extra
            // information, with an empty card transaction.
            var paymentDTO = CreateDocumentParamsFactory.ToPaymentDTO(paymentMethodRepository.FindById(request.PaymentMethodId),
                                                                      request.PaidAmount,
                                                                      request.TipAmount,
                                                                      new CardTransactionDTO(),
                                                                      request.ExtraInformation,
                                                                      customerTypeMapper);

            // Request.Amount is the amount applied to the ticket, dated with request.Date;
            // PaidAmount and TipAmount travel inside the payment DTO.
            AddTicketPaymentsHandler.AddPayments(ticket, pos, request.Date, request.Amount, new[] { paymentDTO }, paymentsMapper);

            auditory.Register(Audit.Event(AuditEventType.Ticket_AddPayment, request, ticket.GlobalId)
                                   .Text(Res.Msg.MSG_TICKET_PAYMENT_ADDED_2, Audit.String(ticket), request.Amount));
            // Flushes the added payment and the audit event to the database within the current
            // unit of work before the model is built.
            UnitOfWork.Current.Flush();

            // The model uses the ticket's opener user and POS, not the sender set by UpdateSender.
            var model = ticket.ToModel(ticket.OpenerUser, ticket.OpenerPos, true);

            return Serialize(request.Format, model);
        }

        private string Serialize<T>(SerializationFormat format, T document)
        {
            switch (format)
            {
                case SerializationFormat.Xml:
                    return XElementSerializer.SerializeToString(document);
                case SerializationFormat.Json:
                    return JObjectSerializer.SerializeToFormattedJsonString(document);
                default:
                    // Any format other than Xml or Json is rejected with
                    // ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException("format", format, null);
            }
        }
    }
}
