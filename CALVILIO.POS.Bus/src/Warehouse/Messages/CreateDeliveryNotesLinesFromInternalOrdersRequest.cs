using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to create delivery notes lines from internal orders
    /// </summary>
    [DebuggerDisplay("SalesOrderIds.Length = {SalesOrderIds.Length}")]
    [TypeScriptMessage(IsBlocking = true)]
    public class CreateDeliveryNotesLinesFromInternalOrdersRequest : AbstractMessage
    {
        /// <summary>
        /// IDs of the sales orders to use for the creation of the lines
        /// </summary>
        public int[] SalesOrderIds { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreateDeliveryNotesLinesFromInternalOrdersRequest()
        {
            // An empty array rather than null keeps SalesOrderIds.Length readable in the debugger
            // display when no orders are given.
            SalesOrderIds = [];
        }
    }
}
