/*
 * Request message bounding a time window with From and To; the constructor widens them to
 * DateTime.MinValue and DateTime.MaxValue, so an untouched request spans the full DateTime range.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllWorkingPeriodsByUserBetweenRequest : AbstractMessage
{
    public GetAllWorkingPeriodsByUserBetweenRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MaxValue;
    }
 
    public DateTime From { get; set; }
    public DateTime To { get; set; }
}
