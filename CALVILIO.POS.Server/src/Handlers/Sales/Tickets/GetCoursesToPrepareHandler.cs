/*
 * Groups the new lines of several tickets that still need preparing into kitchen courses. Process
 * loads each requested ticket read-only and keeps only lines in status New that have at least one
 * preparation type. It then fetches print details for their distinct sale formats in the sender's
 * language and folds the lines into a courses builder. The built courses are ordered by
 * preparation priority and mapped to DTOs.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;
using DomainCourse = CALVILIO.POS.Domain.Kitchen.Printers.Course;
using DomainCoursesBuilder = CALVILIO.POS.Domain.Kitchen.Printers.CoursesBuilder;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetCoursesToPrepareHandler : AutoCommitMessageHandler<GetCoursesToPrepareRequest>
{
    private readonly ITicketRepository ticketRepository;
    private readonly ISaleFormatPrintDetailDAO printDetailDAO;
    private readonly IMapper<DomainCourse, CourseDTO> mapper;
    private readonly IMenuTagProvider menuTagProvider;

    public GetCoursesToPrepareHandler(
        ITicketRepository ticketRepository,
        IMapper<DomainCourse, CourseDTO> mapper,
        ISaleFormatPrintDetailDAO printDetailDAO,
        IMenuTagProvider menuTagProvider)
    {
        this.ticketRepository = ticketRepository;
        this.mapper = mapper;
        this.printDetailDAO = printDetailDAO;
        this.menuTagProvider = menuTagProvider;
    }

    protected override AbstractMessage Process(GetCoursesToPrepareRequest request)
    {
        // ToList loads every ticket before any filtering; lines in any other status, or with an
        // empty PreparationTypes, never reach the builder.
        var lines = request.TicketIds
            .Select(id => GetTicket(id)).ToList()
            .SelectMany(x => x.Lines)
            .Where(x => x.Status == TicketLineStatus.New && x.PreparationTypes.Any())
            .ToArray();
        // Distinct asks once per sale format even when several lines share it; with no qualifying
        // lines an empty id array is passed.
        var printDetails = printDetailDAO.GetBySaleFormatIds(request.Sender.LanguageCode, lines.Select(x => x.Product.SaleFormatId).Distinct().ToArray());
        // The builder gets the AsTicket line mode, two false flags, the print details and
        // menuTagProvider.Get as a function; each line is added whole through PreparedLine.All,
        // and because OrderBy is stable, courses with equal priority keep the builder's order.
        var courses = lines
            .Aggregate(new DomainCoursesBuilder(CALVILIO.POS.Common.KitchenDisplays.KitchenTemplateLineMode.AsTicket, false, false, printDetails, menuTagProvider.Get), (acc, line) => 
                acc.Add(PreparedLine.All(line))).GetCourses()
            .OrderBy(x => x.PreparationOrder.Priority);

        return new GetCoursesToPrepareResponse()
        {
            Courses = courses.Select(x =>
                                      mapper.Map(x)).ToArray(),
        };
    }

    private Ticket GetTicket(int id)
    {
        return ticketRepository.GetForReadOnly(id);
    }

    private CourseDTO MapWithFormat(DomainCourse x)
    {
        return mapper.Map(x);
    }
}
