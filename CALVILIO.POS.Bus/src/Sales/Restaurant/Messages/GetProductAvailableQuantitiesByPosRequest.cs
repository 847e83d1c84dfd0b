/*
 * Request for available product quantities by point of sale. It adds no fields of its own to
 * AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetProductAvailableQuantitiesByPosRequest : AbstractMessage
    {
        public GetProductAvailableQuantitiesByPosRequest()
        {
        }
    }
}
