/*
 * Response that wraps an OpenDayParamsDTO. The constructor creates it, so Params is non-null by
 * default and starts with a zero initial amount.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class GetOpenDayParamsResponse : AbstractMessage
    {
        public GetOpenDayParamsResponse()
        {
            Params = new OpenDayParamsDTO();
        }

        public OpenDayParamsDTO Params { get; set; }
    }
}
