/*
 * Adds payments or a refund to a sales order for the sending POS and returns the updated sale. The
 * steps match the delivery note handler: map the request's payments to CollectAmount values for
 * the POS, build them with the current time and prepay amount, apply them to the order, audit, and
 * map the response.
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
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class AddSalesOrderPaymentsHandler : AutoCommitMessageHandler<AddSalesOrderPaymentsRequest>
    {
        private readonly ISalesOrderRepository repository;
        private readonly ICollectAmountFactory paymentsMapper;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ILastSaleMapper saleMapper;

        public AddSalesOrderPaymentsHandler(ISalesOrderRepository repository, IAuditEventDAO auditory, ICollectAmountFactory paymentsMapper, IPosRepository posRepository, ILastSaleMapper saleMapper)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.paymentsMapper = paymentsMapper;
            this.posRepository = posRepository;
            this.saleMapper = saleMapper;
        }

        protected override AbstractMessage Process(AddSalesOrderPaymentsRequest request)
        {
            // Set up before the order is touched, so a printer failure raised during processing
            // fails the request with a PrintError holding the printer's message.
            On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => e.Message = x.ErrorMessage));

            var order = repository.GetById(request.OrderId);
            // PosId.Value throws if the request carries no POS id.
            var pos = posRepository.FindById(request.Sender.PosId.Value);

            CollectAmount[] payments = paymentsMapper.Create(pos, request.Payments);
            var builder = new PaymentsBuilder(SystemTime.NowTruncToSeconds(), request.PrepayAmount, payments);
            order.AddPayments(pos, builder.Build());

            // A prepay amount of zero is audited as an added payment. Negative amounts go to the
            // refund event and are logged with their sign.
            if (request.PrepayAmount >= 0)
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SalesOrder_AddPayment, request, order.Ticket.GlobalId).Text(Res.Msg.MSG_SALES_ORDER_PAYMENT_ADDED, order.SerialNumber, request.PrepayAmount).Details(Audit.Details(order)));
            }
            else
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SalesOrder_RefundPayment, request, order.Ticket.GlobalId).Text(Res.Msg.MSG_SALES_ORDER_PAYMENT_REMOVED, order.SerialNumber, request.PrepayAmount).Details(Audit.Details(order)));
            }

            return new AddSalesOrderPaymentsResponse
            {
                Sale = saleMapper.Map(order, request)
            };
        }
    }
}
