/*
 * Request message carrying one CategoryId, defaulting to 0, in the same shape as the
 * sale-format-keys-by-category request.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSectionsBySaleFormatCategoryRequest : PosMessages.AbstractMessage
    {
        public GetSectionsBySaleFormatCategoryRequest()
        {
            // default values
            this.CategoryId = 0;
        }   

        public int CategoryId { get; set; }
    }
}
