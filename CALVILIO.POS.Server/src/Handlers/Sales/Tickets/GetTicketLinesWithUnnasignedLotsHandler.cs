/*
 * Finds the lines of a ticket that still hold lot-controlled products with no lot. For each line,
 * the sale formats of its main product and add-ins come from one repository call. They are kept
 * only when the product is a catalogue Product with lot control on sale and a sold product uses
 * that format with lot id 0. Lines with no such format are dropped, and the rest become DTOs
 * naming the line and, per format, the product id, name and format id.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetTicketLinesWithUnnasignedLotsHandler(
    ITicketRepository ticketRepository,
    ISaleFormatRepository saleFormatRepository)
    : AutoCommitMessageHandler<GetTicketLinesWithUnnasignedLotsRequest>
{
    private readonly ITicketRepository ticketRepository = ticketRepository;
    private readonly ISaleFormatRepository saleFormatRepository = saleFormatRepository;

    protected override AbstractMessage Process(GetTicketLinesWithUnnasignedLotsRequest request)
    {
        var ticket = ticketRepository.GetForReadOnly(request.TicketId);
        // Each line's sold products are its main product followed by its add-ins. A sale format
        // counts as unassigned when any sold product on the line with that format has no lot.
        var soldProducts = ticket.Lines
            .Select(line => (line, soldProducts: line.Product.AsArray().Concat(line.Addins).ToArray()))
            .Select(a => (line: a, saleFormats: saleFormatRepository.FindByIds(a.soldProducts.Select(x => x.SaleFormatId).ToArray())))
            .Select(a => (a.line, a.saleFormats, unassignedProductLots: a.saleFormats.Where(x => x.Product.Is<Domain.Catalogue.Product>() && x.Product.As<Domain.Catalogue.Product>().HasLotControlOnSale && a.line.soldProducts.Any(p => p.SaleFormatId == x.Id && p.Lot.Id == 0))))
            .Where(a => a.unassignedProductLots.Any())
            .Select(a => new TicketLinesWithUnassignedProductLotDTO
            {
                TicketLineId = a.line.line.Id,
                UnnasignedProducts = a.unassignedProductLots.Select(x => new ProductToAssignLotDTO { Id = x.Product.Id, Name = x.Product.Name, SaleFormatId = x.Id }).ToArray()
            });
        // The query is lazy, so ToArray here runs the lookups. For example, a line selling format
        // 5 with no lot plus an add-in on format 7 with a lot, where format 5's product has lot
        // control, is listed with format 5 alone.
        return new GetTicketLinesWithUnnasignedLotsResponse
        {
            Lines = soldProducts.ToArray()
        };
    }
}
