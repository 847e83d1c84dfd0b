/*
 * Request message with no fields of its own, derived from AbstractMessage and tagged with
 * TypeScriptMessageAttribute.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDataToPrintTestRequest : AbstractMessage
    {
        public GetDataToPrintTestRequest()
        {
        }
    }
}
