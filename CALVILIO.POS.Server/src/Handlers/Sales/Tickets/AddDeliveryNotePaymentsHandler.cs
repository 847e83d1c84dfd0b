/*
 * Adds payments, or a refund, to a delivery note for the sending POS and returns the updated sale.
 * The request's payments become CollectAmount values for that POS, and PaymentsBuilder wraps them
 * with the current time and the prepay amount. They are then applied to the note. An audit event
 * records the change, and the last-sale mapper builds the response from the note and request.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class AddDeliveryNotePaymentsHandler : AutoCommitMessageHandler<AddDeliveryNotePaymentsRequest>
    {
        private readonly IDeliveryNoteRepository repository;
        private readonly ICollectAmountFactory paymentsMapper;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ILastSaleMapper saleMapper;

        public AddDeliveryNotePaymentsHandler(IDeliveryNoteRepository repository, IAuditEventDAO auditory,
            ICollectAmountFactory paymentsMapper, IPosRepository posRepository, ILastSaleMapper saleMapper)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.paymentsMapper = paymentsMapper;
            this.posRepository = posRepository;
            this.saleMapper = saleMapper;
        }

        protected override AbstractMessage Process(AddDeliveryNotePaymentsRequest request)
        {
            // Registered before any change, so a PrinterFailedEvent raised while processing ends
            // the request with a PrintError carrying the printer's error message.
            On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => e.Message = x.ErrorMessage));

            DeliveryNote note = repository.FindById(request.DeliveryNoteId);
            // Value on the nullable PosId throws when the request has no POS id, so the sender
            // must identify a POS.
            PosBase pos = posRepository.FindById(request.Sender.PosId.Value);

            CollectAmount[] payments = paymentsMapper.Create(pos, request.Payments);
            var builder = new PaymentsBuilder(SystemTime.NowTruncToSeconds(), request.PrepayAmount, payments);
            note.AddPayments(pos, builder.Build());

            // Zero counts as an added payment and only a negative amount is audited as a refund.
            // The amount is logged with its sign, so -20 appears as -20.
            if (request.PrepayAmount >= 0)
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DeliveryNote_AddPayment, request, note.Ticket.GlobalId).Text(Res.Msg.MSG_DELIVERY_NOTE_PAYMENT_ADDED, Audit.String(note.SerialNumber), request.PrepayAmount).Details(Audit.Details(note)));
            }
            else
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DeliveryNote_RefundPayment, request, note.Ticket.GlobalId).Text(Res.Msg.MSG_DELIVERY_NOTE_PAYMENT_REMOVED, Audit.String(note.SerialNumber), request.PrepayAmount).Details(Audit.Details(note)));
            }

            return new AddDeliveryNotePaymentsResponse
            {
                Sale = saleMapper.Map(note, request)
            };
        }
    }
}
