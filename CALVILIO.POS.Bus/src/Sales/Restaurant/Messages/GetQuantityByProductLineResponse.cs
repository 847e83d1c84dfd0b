/*
 * Reply listing quantity lines, one entry per product line. QuantityLines starts as a shared empty
 * array, so an empty result is never null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetQuantityByProductLineResponse : AbstractMessage
    {
        public GetQuantityByProductLineResponse()
        {
            QuantityLines = Array.Empty<QuantityLineDTO>();
        }

        public QuantityLineDTO[] QuantityLines { get; set; }
    }
}
