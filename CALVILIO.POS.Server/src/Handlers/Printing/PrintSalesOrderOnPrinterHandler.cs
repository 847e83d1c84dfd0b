/*
 * Prints a sales order on a printer and template chosen by the caller, optionally replacing its
 * content, and records the outcome in the audit log. The template and order are loaded by id, and
 * the batch factory builds a job from the printer, template, order and replacement text. After
 * printing, the order is marked printed. A non-empty replacement gets its own audit event holding
 * the replacement text. A second event records a print or a reprint from the print count, so one
 * request can produce two audit entries.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    /// <summary>
    /// Handler para la impresión del pedido a través de una impresora específica (desde pantalla).
    /// </summary>
    /// <seealso cref="CALVILIO.POS.Server.Handlers.Common.AutoCommitMessageHandler{CALVILIO.POS.Bus.Printing.Messages.PrintSalesOrderOnPrinterRequest}" />
    public class PrintSalesOrderOnPrinterHandler : AutoCommitMessageHandler<PrintSalesOrderOnPrinterRequest>
    {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IPrintTemplateRepository templateRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintSalesOrderOnPrinterHandler" /> class.
        /// </summary>
        /// <param name="batchFactory">The batch factory.</param>
        /// <param name="salesOrderRepository">The sales order repository.</param>
        /// <param name="auditory">The auditory.</param>
        /// <param name="templateRepository">The template repository.</param>
        public PrintSalesOrderOnPrinterHandler(IPrintJobBatchFactory batchFactory,
                                               ISalesOrderRepository salesOrderRepository,
                                               IAuditEventDAO auditory,
                                               IPrintTemplateRepository templateRepository)
        {
            this.batchFactory = batchFactory;
            this.auditory = auditory;
            this.templateRepository = templateRepository;
            this.salesOrderRepository = salesOrderRepository;
        }

        protected override AbstractMessage Process(PrintSalesOrderOnPrinterRequest request)
        {
            // The template id comes from the request, so the caller, not the POS configuration,
            // decides the layout used.
            var template = templateRepository.FindById(request.TemplateId);
            var salesOrder = salesOrderRepository.GetById(request.SalesOrderId);

            //imprimir
            batchFactory.Create(request.Printer, template, salesOrder, request.ContentReplacement).Print();
            // Printed() runs only if Print returns without throwing.
            salesOrder.Printed();

            // Null and empty replacement text both count as no replacement. Only non-empty text is
            // audited, with the full text in the details.
            if (!string.IsNullOrEmpty(request.ContentReplacement))
            {
                auditory.Register(
                    Audit.Event(AuditEventType.SalesOrder_ReplaceContentOnPrint, request, salesOrder.Ticket.GlobalId)
                         .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_SALES_ORDER_CONTENT_REPLACED_ON_PRINT,
                               Audit.String(salesOrder))
                         .Details(request.ContentReplacement));
            }

            // PrintCount is read after Printed(), so 1 is logged as SalesOrder_Print and 2 or more
            // as SalesOrder_Reprint, whether or not a replacement event was logged above.
            if (salesOrder.PrintCount > 1)
            {
                auditory.Register(Audit.Event(AuditEventType.SalesOrder_Reprint, request, salesOrder.Ticket.GlobalId)
                                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_SALES_ORDER_REPRINTED,
                                          Audit.String(salesOrder)));
            }
            else
            {
                auditory.Register(Audit.Event(AuditEventType.SalesOrder_Print, request, salesOrder.Ticket.GlobalId)
                                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_SALES_ORDER_PRINTED,
                                          Audit.String(salesOrder)));
            }

            return new PrintDeliveryNoteOnPrinterResponse();
        }
    }
}
