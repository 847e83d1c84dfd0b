/*
 * Response that says whether there is training activity. It defaults to false until a handler sets
 * it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class IsThereTrainingActivityResponse : AbstractMessage
    {
        public IsThereTrainingActivityResponse()
        {
            IsThereTrainingActivity = false;
        }

        public bool IsThereTrainingActivity { get; set; }
    }
}
