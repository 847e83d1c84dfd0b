/*
 * Response with no payload of its own beyond AbstractMessage.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class UpdateCostPricesResponse : AbstractMessage
    {
    }
}
