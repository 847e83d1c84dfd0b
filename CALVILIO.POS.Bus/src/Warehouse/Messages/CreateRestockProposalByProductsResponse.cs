using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to create restock proposal by a set of products
    /// </summary>
    [DebuggerDisplay("Proposals.Length = {Proposals.Length}")]
    [TypeScriptMessage]
    public class CreateRestockProposalByProductsResponse : AbstractMessage
    {
        /// <summary>
        /// Order lines proposal to use as a base for the purchase order
        /// </summary>
        public RestockProposalDTO[] Proposals { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreateRestockProposalByProductsResponse()
        {
            // An empty array means no proposals were made, and it keeps Proposals.Length readable
            // for the debugger display.
            Proposals = [];
        }
    }
}
