/*
 * Request message that identifies a delivery note by its Serie string and Number; the constructor
 * presets them to an empty string and 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDeliveryNoteDetailsBySerieAndNumberRequest : AbstractMessage
{
    public GetDeliveryNoteDetailsBySerieAndNumberRequest()
    {
        Serie = "";
        Number = 0;
    }
    
    public string Serie { get; set; }
    public int Number { get; set; }
}
