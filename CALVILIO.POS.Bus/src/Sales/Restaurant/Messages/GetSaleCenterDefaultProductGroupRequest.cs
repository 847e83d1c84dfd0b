/*
 * Request for the default product group of the sale center named by SaleCenterId, which starts at
 * 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetSaleCenterDefaultProductGroupRequest : AbstractMessage
    {
        public GetSaleCenterDefaultProductGroupRequest()
        {
            SaleCenterId = 0;
        }

        public int SaleCenterId { get; set; }
    }
}
