/*
 * Request message filtering by a business day range and a set of PosGroupIds; the constructor sets
 * the range to DateTime.MinValue through DateTime.MaxValue and the id list to empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDeliveryNotesRequest : AbstractMessage
{
    public GetDeliveryNotesRequest()
    {
        FromBusinessDay = DateTime.MinValue;
        ToBusinessDay = DateTime.MaxValue;
        PosGroupIds = [];
    }
    
    public DateTime ToBusinessDay { get; set; }
    public DateTime FromBusinessDay { get; set; }
    public int[] PosGroupIds { get; set; }
}
