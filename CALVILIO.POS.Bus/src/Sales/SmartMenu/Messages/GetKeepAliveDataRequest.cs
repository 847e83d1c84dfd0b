/*
 * Keep-alive request with no fields of its own; the message type alone makes the query.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

[TypeScriptMessage]
public class GetKeepAliveDataRequest : AbstractMessage;
