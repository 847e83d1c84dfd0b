/*
 * Request message carrying raw file bytes in Data, which starts as a zero-length byte array, not
 * null.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ImportPricesFromExcelRequest : PosMessages.AbstractMessage
    {
        public ImportPricesFromExcelRequest()
        {
            Data = new byte[0];
        }

        public byte[] Data{ get;set; }
    }
}
