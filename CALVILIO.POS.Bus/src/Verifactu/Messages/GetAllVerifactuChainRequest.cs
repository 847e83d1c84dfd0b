/*
 * A message with no fields of its own, deriving from AbstractMessage and paired by name with
 * GetAllVerifactuChainResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Verifactu.Messages;

[TypeScriptMessage]
public class GetAllVerifactuChainRequest : AbstractMessage;
