/*
 * Colors edit request with no members; unlike EditRequest subclasses, it carries no Id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class EditColorsRequest : AbstractMessage
{
    public EditColorsRequest()
    {
    }
}
