/*
 * Request for preparation types. It carries no fields beyond those of AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetPreparationTypesRequest : AbstractMessage
    {
        public GetPreparationTypesRequest()
        {
        }
    }
}
