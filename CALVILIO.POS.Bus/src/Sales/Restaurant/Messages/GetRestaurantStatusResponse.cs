/*
 * Reply carrying the restaurant status. Status starts as a new default object rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetRestaurantStatusResponse : AbstractMessage
    {
        public GetRestaurantStatusResponse()
        {
            Status = new RestaurantStatusDTO();
        }

        public RestaurantStatusDTO Status { get; set; }
    }
}
