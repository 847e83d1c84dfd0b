/*
 * Builds the list of pending scale tickets from scale sale items. Process loads the pending items
 * and the workplace's UseScalePrice setting. It then hands them to GetTickets, passing the barcode
 * processor's GetProduct as the product lookup. GetTickets groups unread items into one ticket per
 * ticket number and scale, and prices each line through that lookup. It drops lines whose lookup
 * returns null, and drops tickets left with no lines. GetTickets is public and static and takes
 * the lookup as a delegate, so it needs no repositories.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.ScaleSystem;
using CALVILIO.POS.Server.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant;

public class GetPendingScaleTicketsHandler(
    IScaleSaleItemRepository scaleItemRepository,
    IScaleSystemBarcodeProcessor barcodeProcessor,
    IWorkplaceRepository workplaceRepository) : AutoCommitMessageHandler<GetPendingScaleTicketsRequest>
{
    private readonly IScaleSaleItemRepository scaleItemRepository = scaleItemRepository;
    private readonly IScaleSystemBarcodeProcessor barcodeProcessor = barcodeProcessor;
    private readonly IWorkplaceRepository workplaceRepository = workplaceRepository;

    protected override AbstractMessage Process(GetPendingScaleTicketsRequest request)
    {
        var items = scaleItemRepository.GetPending().ToArray();
        var workplace = workplaceRepository.Get();
        // request.TicketId and the workplace flag are passed unchanged to every lookup call made
        // for each item.
        var tickets = GetTickets(items, barcodeProcessor.GetProduct, request.TicketId, workplace.UseScalePrice);

        return new GetPendingScaleTicketsResponse { Tickets = tickets };
    }

    public static ScaleTicketDTO[] GetTickets(
        IEnumerable<ScaleSaleItem> scaleItems,
        Func<IProductLookUpInfo, int, bool, QuantifiedPricedProduct> getQuantifiedProduct,
        int ticketId,
        bool useScalePrice)
    {
        // Only items with HasBeenRead false are kept. The group key is the pair (Ticket, Scale),
        // so the same ticket number printed on two scales gives two separate tickets. The result
        // is ordered by the ticket Date ascending.
        return scaleItems
            .Where(x => !x.HasBeenRead)
            .GroupBy(x => new { x.Ticket, x.Scale })

            .Select(x =>
            {
                // Unpriceable lines are removed here, so Total and ItemsCount count only resolved
                // lines. For example, a group of 3 items with one null lookup gives ItemsCount 2.
                var items = x
                    .Select(i => CreateItem(i, getQuantifiedProduct, ticketId, useScalePrice))
                    .Where(i => i != null)
                    .ToArray();

                // Date, Scale, Ticket and User come from the group's first item. A group whose
                // lookups all failed still becomes a DTO here and is removed by the Where that
                // follows.
                return new ScaleTicketDTO
                {
                    Date = x.First().CreationDate,
                    Scale = x.First().Scale,
                    Ticket = x.First().Ticket,
                    Total = items.Sum(i => i!.Total),
                    User = x.First().User,
                    Items = items!,
                    ItemsCount = items!.Length
                };
            })
            .Where(x => x.Items.Length != 0)
            .OrderBy(x => x.Date)
            .ToArray();
    }

    private static ScaleTicketItemDTO? CreateItem(
        ScaleSaleItem scaleSaleItem,
        Func<IProductLookUpInfo, int, bool, QuantifiedPricedProduct> getQuantifiedProduct,
        int ticketId,
        bool useScalePrice)
    {
        // The scale sale item itself is passed as the IProductLookUpInfo for the lookup.
        var qp = getQuantifiedProduct(scaleSaleItem, ticketId, useScalePrice);

        if (qp == null)
            return null;

        // A priced product is a precondition; a quantified product without PriceAsMain fails this
        // check instead of producing a line.
        CALVILIO.Common.DBC.Check.Assert(qp.Product.PriceAsMain.HasValue, "Al ser un quantified product creado de un scaleItem siempre debería tener precio asignado");

        // Total is Quantity times unit price, e.g. 0.5 × 12.00 = 6.00.
        return new ScaleTicketItemDTO
        {
            PLU = scaleSaleItem.PLU,
            Price = qp.Product.PriceAsMain!.Value,
            Total = qp.Quantity * qp.Product.PriceAsMain.Value,
            Product = qp.Product.Name,
            Quantity = qp.Quantity
        };
    }
}
