using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to create restock proposals by a warehouse
    /// </summary>
    [DebuggerDisplay("Proposals.Length = {Proposals.Length}")]
    [TypeScriptMessage]
    public class CreateRestockProposalsByWarehouseResponse : AbstractMessage
    {
        /// <summary>
        /// Order lines proposals to use as a base for the purchase orders
        /// </summary>
        public RestockProposalDTO[] Proposals { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreateRestockProposalsByWarehouseResponse()
        {
            // An empty array means no proposals were made, and it keeps Proposals.Length readable
            // for the debugger display.
            Proposals = [];
        }
    }
}
