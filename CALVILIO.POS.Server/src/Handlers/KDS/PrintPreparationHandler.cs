/*
 * Prints the lines of one preparation order on a kitchen display's printer and records an audit
 * event. Process loads the ticket and collects all of its lines for the requested preparation
 * order. It then calls the static PrintPreparationIfNeeded, which FinishCookingHandler also uses
 * with its own choice of lines. That method checks its inputs and skips displays without a
 * printer. It prints only lines whose preparation status allows printing, marks those lines
 * printed and audits the print.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class PrintPreparationHandler : AutoCommitMessageHandler<PrintPreparationRequest>
{
    private readonly IKitchenDisplayRepository displayRepository;
    private readonly IAuditEventDAO auditory;
    private readonly IKitchenPrintingService printingService;
    private readonly ISaleFormatPrintDetailDAO printDetailsDAO;
    private readonly ITicketRepository ticketRepository;
    private readonly IMenuTagProvider menuTagProvider;

    public PrintPreparationHandler(
        IAuditEventDAO auditory,
        IKitchenPrintingService printingService,
        IKitchenDisplayRepository displayRepository,
        ISaleFormatPrintDetailDAO printDetailsDAO,
        ITicketRepository ticketRepository,
        IMenuTagProvider menuTagProvider)
    {
        this.auditory = auditory;
        this.printingService = printingService;
        this.displayRepository = displayRepository;
        this.printDetailsDAO = printDetailsDAO;
        this.ticketRepository = ticketRepository;
        this.menuTagProvider = menuTagProvider;
    }

    protected override AbstractMessage Process(PrintPreparationRequest request)
    {
        var display = displayRepository.FindById(request.DisplayId);
        var ticket = ticketRepository.GetForModification(request.TicketId, null);
        // If no ticket line has this PreparationOrderId, the array is empty, and it then fails the
        // single-order requirement inside PrintPreparationIfNeeded.
        var preparationOrderLines = ticket.Lines.Where(x => x.PreparationOrder.Id == request.PreparationOrderId).ToArray();
        PrintPreparationIfNeeded(printingService, printDetailsDAO, auditory, menuTagProvider, request.Sender, display, ticket, preparationOrderLines);
        return new PrintPreparationResponse();
    }


    public static void PrintPreparationIfNeeded(
        IKitchenPrintingService printingService,
        ISaleFormatPrintDetailDAO printDetailsDAO,
        IAuditEventDAO auditory,
        IMenuTagProvider menuTagProvider,
        SenderDTO sender,
        KitchenDisplay display,
        Ticket ticket,
        TicketLine[] lines)
    {
        // Every passed line must be one of this ticket's lines.
        Check.Require(lines.All(ticket.Lines.Contains), "Todas las líneas pertenecen al ticket");
        // The lines must form exactly one preparation-order group. An empty array yields zero
        // groups and so fails this requirement.
        Check.Require(lines.GroupBy(x => x.PreparationOrder).Count() == 1, "Todas las líneas son de un orden de preparación ");
        // A display with no printer name prints nothing and registers no audit event.
        if (string.IsNullOrEmpty(display.PrinterName))
        {
            return;
        }
        // Lines whose preparation status cannot be printed are dropped. If none remain, nothing is
        // printed, marked or audited.
        var printLines = lines.Where(x => x.PreparationStatus.CanBePrinted()).ToArray();
        if (!printLines.Any())
        {
            return;
        }
        // The print template comes from the workplace of the POS that opened the ticket, not from
        // the display.
        var template = ticket.OpenerPos.Workplace.KitchenPrintTemplate;
        var printDetails = printDetailsDAO.GetByTicketLines("", printLines);
        // menuTagProvider.Get is passed as a delegate rather than a result.
        // ConsolidateLinesOnPrint comes from the display.
        var data = new PreparationPrintData(ticket, printLines, template, printDetails, menuTagProvider.Get, display.ConsolidateLinesOnPrint);
        printingService.PrintPreparation(data, display.PrinterName);
        // Lines are marked printed only after PrintPreparation returns, so an exception from the
        // printing call leaves them unmarked and skips the audit below.
        printLines.Each(x => x.PreparationPrinted());
        // The audit event is keyed by the ticket's global id taken from the print data, and names
        // the display.
        auditory.Register(Audit.Event(AuditEventType.DisplayPreparation_Print, sender, data.TicketGlobalId)
                                .Text(Msg.MSG_PREPARATION_PRINTED, Audit.String(data), display.Name));
    }
}
