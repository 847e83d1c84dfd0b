/*
 * Bus request with no fields, marked IsBlocking true on its TypeScript attribute.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllInternalOrdersRequest : AbstractMessage
{
}
