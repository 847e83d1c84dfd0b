/*
 * Response that adds no fields of its own to AbstractMessage.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class UpdateRegularSuppliersResponse : AbstractMessage
    {
    }
}
