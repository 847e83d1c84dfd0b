/*
 * Marks kitchen-display lines as served, prints preparation tickets according to the display's
 * print mode, and accepts cancellations reported by the same display. Process loads the display
 * once. For each ticket entry in the request it loads the ticket for modification, resolves the
 * line ids, serves those lines, prints per preparation order and records an audit event naming the
 * display. Cancelled lines are handled afterwards through AcceptPreparationCancellationHandler.
 * PrintPreparationsIfNeeded decides whether and what to print from the display's PrintMode and
 * from whether the whole preparation order is now served.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.KitchenDisplays;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using Castle.Windsor;

namespace CALVILIO.POS.Server.Handlers.KDS
{
    public class ServePreparationHandler : AutoCommitMessageHandler<ServePreparationRequest>
    {
        private readonly ITicketRepository repository;
        private readonly IKitchenDisplayRepository displayRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IKitchenPrintingService printerService;
        private readonly ISaleFormatPrintDetailDAO printDetailsDAO;
        private readonly IMenuTagProvider menuTagProvider;

        public ServePreparationHandler(ITicketRepository repository, IAuditEventDAO auditory, IKitchenDisplayRepository displayRepository, IKitchenPrintingService printerService, ISaleFormatPrintDetailDAO printDetailsDAO, IMenuTagProvider menuTagProvider)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.displayRepository = displayRepository;
            this.printerService = printerService;
            this.printDetailsDAO = printDetailsDAO;
            this.menuTagProvider = menuTagProvider;
        }

        protected override AbstractMessage Process(ServePreparationRequest request)
        {
            // The display is loaded once and shared by every entry: for its name in the audit
            // text, its print mode and printer name, and the cancellation handler.
            var display = displayRepository.FindById(request.DisplayId);

            request.Lines.Each(line =>
            {
                var ticket = repository.GetForModification(line.TicketId);
                // Line ids are looked up only within this entry's ticket.
                var lines = line.LineIds.Select(id => ticket.GetLineById(id)).ToArray();
                // Serving happens before printing, so the new Served statuses are already in place
                // when PrintPreparationsIfNeeded checks whether the whole order is served.
                ticket.ServePreparation(lines);

                // Imprimir preparaciones si ha habido algún cambio de estado:
                lines
                    .Select(l => l.PreparationOrder)
                    .OrderBy(x => x.Priority)
                    .Select(x => x.Id)
                    .Each(orderId => PrintPreparationsIfNeeded(request.Sender, display, ticket, lines.Where(x => x.PreparationOrder.Id == orderId).ToArray()));

                // One audit event is registered per ticket entry, listing the lines served in it
                // and the display's name.
                auditory.Register(
                    Audit
                        .Event(AuditEventType.Preparation_Serve, request, ticket.GlobalId)
                        .Text(Msg.MSG_PREPARATION_SERVED, Audit.String(ticket), display.Name)
                        .Details(Audit.Details(lines, true))
                        );
            });

            // Cancelled lines are handled after all serves. An entry whose line ids resolve to no
            // lines is skipped.
            request.CancelledLines.Each(line =>
            {
                var ticket = repository.GetForModification(line.TicketId);
                var lines = line.LineIds.Select(id => ticket.GetLineById(id)).ToArray();
                if (lines.Any())
                {
                    AcceptPreparationCancellationHandler.AcceptPreparationCancellation(request.Sender, auditory, display, ticket, lines);
                }
            });

            return new ServePreparationResponse();
        }

        private void PrintPreparationsIfNeeded(SenderDTO sender, Domain.Kitchen.Displays.KitchenDisplay display, Ticket ticket, TicketLine[] servedLines)
        {
            // Collects every line of the ticket in the same preparation order as the served lines.
            // servedLines always holds at least one line, because the caller builds it from the
            // lines whose order id it is iterating.
            var displayOrder = ticket.Lines.Where(x => x.PreparationOrder.Id == servedLines.First().PreparationOrder.Id).ToArray();
            // This is true only when every line of that order, including lines served earlier, is
            // now Served. Example: an order has three lines, two are served in this request and
            // one is still pending. OnCompleteLine prints the two and OnComplete prints nothing.
            // When the third is served later, OnComplete prints all three.
            var shouldPrintMode = displayOrder.All(x => x.Status == TicketLineStatus.Served);
            // OnCompleteLine prints just the lines served now; other modes print the whole order.
            var printingLines = display.PrintMode == DisplayPreparationPrintMode.OnCompleteLine ? servedLines : displayOrder;
            // OnCompleteLine prints on every serve; OnComplete waits until the order is fully
            // served. Nothing prints without a printer name, and other modes never print
            // here.
            if ((display.PrintMode == DisplayPreparationPrintMode.OnCompleteLine || (display.PrintMode == DisplayPreparationPrintMode.OnComplete && shouldPrintMode)) && !string.IsNullOrEmpty(display.PrinterName))
            {
                PrintPreparationHandler.PrintPreparationIfNeeded(printerService, printDetailsDAO, auditory, menuTagProvider, sender, display, ticket, printingLines);
            }
        }
    }
}
