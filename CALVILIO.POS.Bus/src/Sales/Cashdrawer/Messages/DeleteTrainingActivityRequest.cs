/*
 * Parameterless request with no fields of its own; sending it is the whole message.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;


#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class DeleteTrainingActivityRequest : AbstractMessage
{
    public DeleteTrainingActivityRequest()
    {
    }
}
