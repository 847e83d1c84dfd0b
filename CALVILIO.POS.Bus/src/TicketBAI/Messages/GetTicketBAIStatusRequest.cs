/*
 * A message with no fields of its own, deriving from AbstractMessage and paired by name with
 * GetTicketBAIStatusResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.TicketBAI.Messages;

[TypeScriptMessage]
public class GetTicketBAIStatusRequest : AbstractMessage;
