/*
 * Request message carrying an int array Ids; the constructor sets an empty array, so Ids starts
 * with zero entries instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteUsersRequest : AbstractMessage
    {
        public CanDeleteUsersRequest()
        {
            Ids = new int[0];
        }

        public int[] Ids { get; set; }
    }
}
