/*
 * Empty reply carrying no fields, marked TypeScriptMessage without IsBlocking.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class StartCookingResponse : Common.Messages.AbstractMessage
{
}
