/*
 * Response message with no fields; receiving it is the whole reply to the import request.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ImportPricesFromExcelResponse : PosMessages.AbstractMessage
    {
        public ImportPricesFromExcelResponse()
        {
        }
    }
}
