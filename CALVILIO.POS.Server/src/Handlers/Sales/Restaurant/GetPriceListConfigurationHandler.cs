/*
 * Builds the price list configuration for each sale center. It opens its own transaction rather
 * than relying on auto-commit. It reads all sale centers and all price lists, and for each center
 * reports the current price list. It also lists the price lists the center could switch to, namely
 * those sharing the ticket type of its default price list, with the default marked.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant;

public class GetPriceListConfigurationHandler(
    ISaleCenterRepository saleCenterRepository,
    IPriceListRepository priceListRepository) : AbstractMessageHandler<GetPriceListConfigurationRequest>
{
    private readonly ISaleCenterRepository saleCenterRepository = saleCenterRepository;
    private readonly IPriceListRepository priceListRepository = priceListRepository;

    /// <summary>
    /// Handle is overridden directly, so the transaction scope is managed here.
    /// </summary>
    public override AbstractMessage Handle(GetPriceListConfigurationRequest message)
    {
        using var tx = UnitOfWork.Current.BeginTransaction();
        var saleCenters = saleCenterRepository.FindAll();
        var priceLists = priceListRepository.FindAll();

        var response = new GetPriceListConfigurationResponse()
        {
            Configuration = new PriceListConfigurationDTO
            {
                Items = saleCenters.Select(s => CreateConfigurationItem(s, priceLists)).ToArray()
            }
        };

        // ToArray has already run the per-center projection, so all reads through sale center
        // navigation properties happen before this commit. If anything throws earlier, the using
        // disposes the transaction without committing.
        tx.Commit();

        return response;
    }

    /// <summary>
    /// The current list's IsDefault comes from the sale center's own flag rather than from the Id
    /// comparison used for available lists.
    /// </summary>
    private static PriceListConfigurationItemDTO CreateConfigurationItem(SaleCenter saleCenter, IEnumerable<PriceList> priceLists)
    {
        return new PriceListConfigurationItemDTO
        {
            SaleCenterId = saleCenter.Id,
            SaleCenterName = saleCenter.Name,
            CurrentPriceList = CreateDTO(saleCenter.PriceList, saleCenter.IsCurrentPriceListTheDefaultPriceList),
            AvailablePriceLists = GetAvailablePriceLists(saleCenter, priceLists)
        };
    }

    /// <summary>
    /// Candidates are matched on the default price list's TicketType, not the current list's. The
    /// default list itself is included when it is returned by FindAll.
    /// </summary>
    private static PriceListDTO[] GetAvailablePriceLists(SaleCenter saleCenter, IEnumerable<PriceList> priceLists)
    {
        return priceLists
            .Where(x => x.TicketType == saleCenter.DefaultPriceList.TicketType)
            .Select(p => CreateDTO(p, IsDefault(saleCenter, p)))
            .ToArray();
    }

    /// <summary>
    /// Identity is decided by Id, so two distinct instances of the same price list still count as
    /// the default.
    /// </summary>
    private static bool IsDefault(SaleCenter saleCenter, PriceList priceList)
    {
        return saleCenter.DefaultPriceList.Id == priceList.Id;
    }

    private static PriceListDTO CreateDTO(PriceList priceList, bool isDefault)
    {
        return new PriceListDTO
        {
            Id = priceList.Id,
            Name = priceList.Name,
            IsDefault = isDefault
        };
    }
}
