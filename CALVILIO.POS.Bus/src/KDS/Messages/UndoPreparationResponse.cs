/*
 * Fieldless reply marked TypeScriptMessage; its type is its only content.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class UndoPreparationResponse : Common.Messages.AbstractMessage
{
}
