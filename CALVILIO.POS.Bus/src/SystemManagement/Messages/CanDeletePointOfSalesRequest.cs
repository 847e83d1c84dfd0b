/*
 * Request message taking several integer Ids at once; the constructor uses System.Array.Empty, so
 * a fresh request holds zero Ids instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeletePointOfSalesRequest : AbstractMessage
    {
        public CanDeletePointOfSalesRequest()
        {
            Ids = System.Array.Empty<int>();
        }

        public int[] Ids { get; set; }
    }
}
