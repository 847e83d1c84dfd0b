/*
 * Request message naming one product by ProductId, which stays 0 until the sender assigns a real
 * id.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSizesAndColorsRequest : PosMessages.AbstractMessage
    {
        public GetSizesAndColorsRequest()
        {
            // default values
            this.ProductId = 0;
        }   

        public int ProductId { get; set; }
    }
}
