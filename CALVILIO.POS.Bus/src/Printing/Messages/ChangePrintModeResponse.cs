/*
 * Response message that carries one WhenPrint setting.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class ChangePrintModeResponse : AbstractMessage
    {
        public ChangePrintModeResponse() 
        {
            // Defaults to WhenPrint.Always, so a response whose WhenPrint is never set still
            // reports that value.
            WhenPrint = WhenPrint.Always;
        }
        public WhenPrint WhenPrint { get; set; }

    }
}
