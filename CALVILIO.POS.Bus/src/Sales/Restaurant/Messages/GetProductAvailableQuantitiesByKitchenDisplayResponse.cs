/*
 * Reply listing product availability entries for a kitchen display. Quantities starts as a shared
 * empty array, so an empty answer is not null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetProductAvailableQuantitiesByKitchenDisplayResponse : AbstractMessage
    {
        public GetProductAvailableQuantitiesByKitchenDisplayResponse()
        {
            Quantities  = Array.Empty<ProductAvailabilityDTO>();
        }

        public ProductAvailabilityDTO[] Quantities { get; set; }
    }
}
