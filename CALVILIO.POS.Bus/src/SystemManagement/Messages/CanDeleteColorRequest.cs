/*
 * Request message that carries one color's edition data; the constructor sets Data to a new
 * ColorForEditionDTO, so it starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CanDeleteColorRequest : AbstractMessage
{
    public CanDeleteColorRequest()
    {
        Data = new ColorForEditionDTO();
    }

    public ColorForEditionDTO Data { get; set; }
}
