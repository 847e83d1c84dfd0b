/*
 * Marks the ticket lines named by a kitchen display as finished cooking, then prints and audits
 * them. Process loads each ticket for modification and finishes its lines. When the display has
 * MarkAsServedOnReadyToServe set, it also serves those lines. It then prints per preparation order
 * and registers a Preparation_Finish audit event. Cancelled lines from the same request are handed
 * to AcceptPreparationCancellationHandler afterwards. PrintPreparationsIfNeeded picks, by the
 * display's print mode, which lines to print and delegates the printing to
 * PrintPreparationHandler.PrintPreparationIfNeeded.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Ordering;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class FinishCookingHandler : AutoCommitMessageHandler<FinishCookingRequest>
{
    private readonly ITicketRepository repository;
    private readonly IKitchenDisplayRepository displayRepository;
    private readonly IAuditEventDAO auditory;
    private readonly IKitchenPrintingService printerService;
    private readonly ISaleFormatPrintDetailDAO printDetailsDAO;
    private readonly IMenuTagProvider menuTagProvider;

    public FinishCookingHandler(
        ITicketRepository repository,
        IAuditEventDAO auditory,
        IKitchenDisplayRepository displayRepository,
        IKitchenPrintingService printerService,
        ISaleFormatPrintDetailDAO printDetailsDAO,
        IMenuTagProvider menuTagProvider)
    {
        this.repository = repository;
        this.auditory = auditory;
        this.displayRepository = displayRepository;
        this.printerService = printerService;
        this.printDetailsDAO = printDetailsDAO;
        this.menuTagProvider = menuTagProvider;
    }

    protected override AbstractMessage Process(FinishCookingRequest request)
    {
        // One display is looked up for the whole request; its MarkAsServedOnReadyToServe,
        // PrintMode and PrinterName settings govern every ticket below.
        var display = displayRepository.FindById(request.DisplayId);
        request.Lines.Each(line =>
        {
            var ticket = repository.GetForModification(line.TicketId, null);
            // Lines are resolved by id inside the ticket just loaded, so the ids in each entry
            // must belong to that entry's TicketId.
            var lines = line.LineIds.Select(id => ticket.GetLineById(id)).ToArray();
            ticket.FinishCooking(lines);
            // Serving comes after FinishCooking, so lines pass through both steps in that order.
            if (display.MarkAsServedOnReadyToServe)
            {
                ticket.ServePreparation(lines);
            }

            // Orders are visited in ascending Priority, so lower Priority values are printed
            // first.
            lines.Select(l => l.PreparationOrder)
                .OrderBy(x => x.Priority)
                .Select(x => x.Id)
                .Each(orderId =>
                {
                    // The completed status is Served when the display serves on ready and
                    // ReadyToServe otherwise. The OnComplete test compares the order's lines
                    // against this status.
                    PrintPreparationsIfNeeded(request.Sender, display, ticket, lines.Where(x => x.PreparationOrder.Id == orderId).ToArray(), display.MarkAsServedOnReadyToServe ? TicketLineStatus.Served : TicketLineStatus.ReadyToServe);
                });
            auditory.Register(Audit.Event(AuditEventType.Preparation_Finish, request, ticket.GlobalId).
                                Text(Msg.MSG_PREPARATION_FINISHED, Audit.String(ticket), display.Name).
                                Details(Audit.Details(lines, true)));
        });
        // Each entry here is processed after all finished lines, using the same display.
        request.CancelledLines.Each(line =>
        {
            var ticket = repository.GetForModification(line.TicketId, null);
            var cancelledLines = line.LineIds.Select(id => ticket.GetLineById(id)).ToArray();
            // An entry with no line ids still loads its ticket, but nothing is forwarded for it.
            if (cancelledLines.Any())
            {
                AcceptPreparationCancellationHandler.AcceptPreparationCancellation(request.Sender, auditory, display, ticket, cancelledLines);
            }
        });
        return new FinishCookingResponse();
    }
    
    private void PrintPreparationsIfNeeded(SenderDTO sender, KitchenDisplay display, Ticket ticket, TicketLine[] readyLines, TicketLineStatus completedStatus)
    {
        // readyLines is never empty here, because each order id comes from one of the finished
        // lines. The group is every ticket line that shares that preparation order, including
        // lines not in this request.
        var groupLines = ticket.Lines.Where(x => x.PreparationOrder.Id ==  readyLines.First().PreparationOrder.Id).ToArray();
        var allGroupLinesAreCompleted = groupLines.All(x => x.Status == completedStatus);
        var preparationsToPrint = display.PrintMode == DisplayPreparationPrintMode.OnCompleteLine ? readyLines : groupLines;
        // Example: an order has three lines and two just finished. OnCompleteLine prints those two
        // now. OnComplete prints nothing until all three have completedStatus, then prints all
        // three. Any other mode, or an empty PrinterName, prints nothing.
        if ((display.PrintMode == DisplayPreparationPrintMode.OnCompleteLine || (display.PrintMode == DisplayPreparationPrintMode.OnComplete && allGroupLinesAreCompleted))
            && !string.IsNullOrEmpty(display.PrinterName))
        {
            PrintPreparationHandler.PrintPreparationIfNeeded(
                printerService,
                printDetailsDAO,
                auditory,
                menuTagProvider,
                sender,
                display,
                ticket,
                preparationsToPrint);
        }
    }
}
