/*
 * Colors save request deriving directly from AbstractMessage; its own Data holds a
 * ColorsForEditionDTO, set to a new instance in the constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class SaveColorsRequest : AbstractMessage
{
    public SaveColorsRequest()
    {
        Data = new ColorsForEditionDTO();
    }

    public ColorsForEditionDTO Data { get; set; }
}
