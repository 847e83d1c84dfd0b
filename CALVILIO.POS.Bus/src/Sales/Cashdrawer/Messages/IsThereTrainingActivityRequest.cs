/*
 * Request with no fields that asks whether there is any training activity.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class IsThereTrainingActivityRequest : AbstractMessage
    {
    }
}
