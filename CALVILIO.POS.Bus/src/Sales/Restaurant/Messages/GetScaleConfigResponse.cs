/*
 * Reply carrying the scale configuration. Config starts as a new default object rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    public class GetScaleConfigResponse : AbstractMessage
    {
        public GetScaleConfigResponse()
        {
            Config = new ScaleConfigurationDTO();
        }

        public ScaleConfigurationDTO Config { get; set; }
    }
}
