/*
 * Reply listing preparation orders. Orders starts as a shared empty array, so an empty result is
 * never null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetPreparationOrdersResponse : AbstractMessage
    {
        public GetPreparationOrdersResponse()
        {
            Orders  = Array.Empty<PreparationOrderDTO>();
        }

        public PreparationOrderDTO[] Orders { get; set; }
    }
}
