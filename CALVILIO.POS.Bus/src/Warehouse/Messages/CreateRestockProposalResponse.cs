using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to create restock proposal
    /// </summary>
    [DebuggerDisplay("Proposals.Length = {Proposal.Length}")]
    [TypeScriptMessage]
    public class CreateRestockProposalResponse : AbstractMessage
    {
        /// <summary>
        /// Order lines proposal to use as a base for the purchase order
        /// </summary>
        public RestockProposalDTO[] Proposal { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreateRestockProposalResponse()
        {
            // An empty array rather than null means the proposal has no lines, and the response
            // still serializes with a list.
            Proposal = [];
        }
    }
}
