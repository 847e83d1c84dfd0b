/*
 * Builds the periodic keep-alive reply for SmartMenu from current server state. It gathers the ids
 * of unavailable products and the disabled take-away and delivery times, and it lists table-order
 * locations that are switched off. Disabled sale-center statuses are grouped by their message.
 * Each group's centers are expanded into one location code per location, built from the workplace
 * GlobalId and the center and location names. The handler only reads from its services and
 * repositories.
 */
#nullable enable

using System.Linq;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.SmartMenu;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu;

public class GetKeepAliveDataHandler : AutoCommitMessageHandler<GetKeepAliveDataRequest>
{
    private readonly IProductAvailabilityService productAvailabilityService;
    private readonly ITakeOutTimeAvailabilityService timeAvailabilityService;
    private readonly ISmartMenuOrderSuspendService smartMenuOrderSuspendService;
    private readonly ISmartMenuLocationCodeProvider smartMenuLocationCodeProvider;
    private readonly IWorkplaceRepository workplaceRepository;
    private readonly ISaleCenterRepository saleCenterRepository;

    public GetKeepAliveDataHandler(IProductAvailabilityService productAvailabilityService,
        ITakeOutTimeAvailabilityService timeAvailabilityService,
        ISmartMenuOrderSuspendService smartMenuOrderSuspendService,
        ISmartMenuLocationCodeProvider smartMenuLocationCodeProvider, IWorkplaceRepository workplaceRepository, ISaleCenterRepository saleCenterRepository)
    {
        this.productAvailabilityService = productAvailabilityService;
        this.timeAvailabilityService = timeAvailabilityService;
        this.smartMenuOrderSuspendService = smartMenuOrderSuspendService;
        this.smartMenuLocationCodeProvider = smartMenuLocationCodeProvider;
        this.workplaceRepository = workplaceRepository;
        this.saleCenterRepository = saleCenterRepository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(GetKeepAliveDataRequest request)
    {
        // Only the ids of the unavailable products go into the reply.
        int[] productIds = productAvailabilityService.GetAllUnavailable().Select(p => p.Id).ToArray();

        Services.TakeOutTimeAvailability timeAvailability = timeAvailabilityService.GetTimeAvailability();

        // The workplace is read once, and its GlobalId is reused for every location code generated
        // below.
        Domain.Restaurant.Workplace? workplace = workplaceRepository.Get();

        // Enabled statuses are dropped, and the rest are grouped by message text. For example,
        // disabled centers A and B with message "Closed" and C with "Full" give two entries:
        // "Closed" with the codes of every location in A and B, and "Full" with those of C.
        return new GetKeepAliveDataResponse()
        {
            ProductIds = productIds,
            DisabledTakeAwayTimes = timeAvailability.DisabledTakeAwayTimes,
            DisabledDeliveryTimes = timeAvailability.DisabledDeliveryTimes,
            DisabledLocations = smartMenuOrderSuspendService.GetTableOrderStatus()
                .Where(x => !x.Enabled)
                .GroupBy(s => s.Message)
                .Select(g => new DisabledLocationsDTO
                {
                    Message = g.Key,
                    SaleLocations = g.SelectMany(x => GetSaleLocationCodes(x, workplace.GlobalId)).ToArray()
                })
                .ToArray()
        };
    }
    
    /// <summary>
    /// Loads the status's sale center by id when called, and yields one generated code per location
    /// in that center. The center id and name come from the status and the location name from the
    /// center. The codes are produced lazily and materialized by the caller's ToArray.
    /// </summary>
    private IEnumerable<string> GetSaleLocationCodes(TableOrderSaleCenterStatus x, string workplaceGlobalId)
    {
        Domain.Restaurant.SaleCenter saleCenter = saleCenterRepository.FindById(x.SaleCenterId);
        
        return saleCenter.Locations.Select(l => smartMenuLocationCodeProvider.GenerateLocationCode(workplaceGlobalId, new SmartMenuPaymentLocation
        {
            SaleCenterId = x.SaleCenterId,
            SaleCenterName = x.SaleCenterName,
            SaleLocationName = l.Name
        }));
    }
}
