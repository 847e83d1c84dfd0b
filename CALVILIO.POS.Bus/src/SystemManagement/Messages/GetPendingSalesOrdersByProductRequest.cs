/*
 * Request message listing products by id in ProductIds, which the constructor sets to an empty
 * array rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPendingSalesOrdersByProductRequest : AbstractMessage
{
    public GetPendingSalesOrdersByProductRequest()
    {
        ProductIds = [];
    }
    
    public int[] ProductIds { get; set; }
}
