/*
 * Empty reply to the add-pending-tip request; it adds no members beyond AbstractMessage.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class AddPendingTipResponse : AbstractMessage
{
}
