/*
 * Request for the restaurant status. It carries no fields beyond those of AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetRestaurantStatusRequest : AbstractMessage
    {
        public GetRestaurantStatusRequest()
        {
        }
    }
}
