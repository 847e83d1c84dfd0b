/*
 * Request message listing ProductIds with an IncludePrices flag; the constructor starts the ids
 * empty and the flag false unless a sender sets them.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetProductsByIdRequest : AbstractMessage
{
    public GetProductsByIdRequest()
    {
        ProductIds = [];
        IncludePrices = false;
    }
    
    public int[] ProductIds { get; set; }
    public bool IncludePrices { get; set; }
}
