/*
 * Returns the available quantity of each product for the point of sale that sent the request, in
 * the same editable DTO form as the kitchen display variant.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant;

public class GetProductAvailableQuantitiesByPosHandler(IProductAvailabilityService availabilityService) : AutoCommitMessageHandler<GetProductAvailableQuantitiesByPosRequest>
{
    private readonly IProductAvailabilityService availabilityService = availabilityService;

    protected override AbstractMessage Process(GetProductAvailableQuantitiesByPosRequest request)
    {
        // The POS id comes from the request sender, not the request body. Reading Value on a null
        // PosId throws InvalidOperationException, so the sender must be a point of sale.
        var quantities = availabilityService.GetAllAvailableByPos(request.Sender.PosId!.Value)
            .Select(q => new ProductAvailabilityDTO
            {
                Id = q.Id,
                Name = q.Name,
                CurrentQuantity = q.Quantity,
                NewQuantity = q.Quantity,
            }).ToArray();

        return new GetProductAvailableQuantitiesByPosResponse
        {
            Quantities = quantities
        };
    }
}
