/*
 * Response message holding two independent arrays of ActionButtonDefinitionDTO, one for each view
 * named in the properties.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllActionButtonsResponse : AbstractMessage
{
    public GetAllActionButtonsResponse()
    {
        ButtonsForMainView = [];
        ButtonsForSelectLocationView = [];
    }

    public ActionButtonDefinitionDTO[] ButtonsForMainView { get; set; }
    public ActionButtonDefinitionDTO[] ButtonsForSelectLocationView { get; set; }
}
