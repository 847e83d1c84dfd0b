/*
 * A message with no fields of its own, deriving from AbstractMessage and paired by name with
 * GetVerifactuIssuesResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Verifactu.Messages;

[TypeScriptMessage]
public class GetVerifactuIssuesRequest : AbstractMessage;
