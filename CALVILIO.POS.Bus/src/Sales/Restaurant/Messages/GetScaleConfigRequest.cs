/*
 * Request for the scale configuration, with no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    public class GetScaleConfigRequest : AbstractMessage
    {
        public GetScaleConfigRequest()
        {
        }
    }
}
