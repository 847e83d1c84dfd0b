/*
 * Colors edit response deriving directly from AbstractMessage; its own Data property holds a
 * ColorsForEditionDTO, set to a new instance in the constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditColorsResponse : AbstractMessage
{
    public EditColorsResponse()
    {
        Data = new ColorsForEditionDTO();
    }

    public ColorsForEditionDTO Data { get; set; }
}
