/*
 * Response message wrapping one CustomActionButtonCommandDTO in Command; the constructor creates a
 * fresh instance, so Command is not null on a new response.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetCustomActionButtonCommandResponse : AbstractMessage
{
    public GetCustomActionButtonCommandResponse()
    {
        Command = new CustomActionButtonCommandDTO();
    }
    
    public CustomActionButtonCommandDTO Command { get; set; }
}
