/*
 * Reply listing product availability entries for a point of sale. Quantities starts as a shared
 * empty array rather than null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetProductAvailableQuantitiesByPosResponse : AbstractMessage
    {
        public GetProductAvailableQuantitiesByPosResponse()
        {
            Quantities  = Array.Empty<ProductAvailabilityDTO>();
        }

        public ProductAvailabilityDTO[] Quantities { get; set; }
    }
}
