/*
 * Request message that adds no fields to AbstractMessage; its type alone identifies the request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDigitalMenuQRParamsRequest : AbstractMessage;
