/*
 * Request message naming one category by CategoryId, which starts at 0 until the sender sets it.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSaleFormatKeysByCategoryRequest : PosMessages.AbstractMessage
    {
        public GetSaleFormatKeysByCategoryRequest()
        {
            // default values
            this.CategoryId = 0;
        }   

        public int CategoryId { get; set; }
    }
}
