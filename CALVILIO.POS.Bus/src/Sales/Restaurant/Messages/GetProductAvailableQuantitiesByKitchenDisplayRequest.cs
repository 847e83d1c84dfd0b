/*
 * Request for available product quantities for one kitchen display, named by KitchenDisplayId.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetProductAvailableQuantitiesByKitchenDisplayRequest : AbstractMessage
    {
        public GetProductAvailableQuantitiesByKitchenDisplayRequest()
        {
        }

        /// <summary>
        /// Not set in the constructor, so it starts at 0.
        /// </summary>
        public int KitchenDisplayId { get; set; }
    }
}
