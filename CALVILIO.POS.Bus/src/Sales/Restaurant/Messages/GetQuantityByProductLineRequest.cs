/*
 * Request for quantities per product line for the given order ids. OrderIds starts empty rather
 * than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetQuantityByProductLineRequest : AbstractMessage
    {
        public GetQuantityByProductLineRequest()
        {
            OrderIds = Array.Empty<int>();
        }

        public int[] OrderIds { get; set; }
    }
}
