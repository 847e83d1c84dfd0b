/*
 * Response message returning ActionButtonDefinitionDTO items in Buttons, which starts as an empty
 * array so readers see zero buttons rather than null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetCustomActionButtonsResponse : AbstractMessage
{
    public GetCustomActionButtonsResponse()
    {
        Buttons = [];
    }

    public ActionButtonDefinitionDTO[] Buttons { get; set; }
}
