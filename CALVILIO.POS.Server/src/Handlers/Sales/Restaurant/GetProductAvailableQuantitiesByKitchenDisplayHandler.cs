/*
 * Returns the available quantity of each product for the kitchen display named in the request, as
 * DTOs ready to be edited.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant;

public class GetProductAvailableQuantitiesByKitchenDisplayHandler(IProductAvailabilityService availabilityService) : AutoCommitMessageHandler<GetProductAvailableQuantitiesByKitchenDisplayRequest>
{
    private readonly IProductAvailabilityService availabilityService = availabilityService;

    protected override AbstractMessage Process(GetProductAvailableQuantitiesByKitchenDisplayRequest request)
    {
        // CurrentQuantity and NewQuantity both start at the service's quantity. A client can then
        // change NewQuantity and compare it with the unchanged CurrentQuantity.
        var quantities = availabilityService.GetAllAvailableByKitchenDisplay(request.KitchenDisplayId)
            .Select(q => new ProductAvailabilityDTO
            {
                Id = q.Id,
                Name = q.Name,
                CurrentQuantity = q.Quantity,
                NewQuantity = q.Quantity,
            }).ToArray();

        return new GetProductAvailableQuantitiesByKitchenDisplayResponse
        {
            Quantities = quantities
        };
    }
}
