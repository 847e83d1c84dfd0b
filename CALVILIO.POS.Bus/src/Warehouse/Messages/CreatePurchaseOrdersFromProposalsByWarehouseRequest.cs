using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to create purchase orders from proposals
    /// </summary>
    [DebuggerDisplay("WarehouseId = {WarehouseId}, Proposal.Length = {Proposal.Length}")]
    [TypeScriptMessage]
    public class CreatePurchaseOrdersFromProposalsByWarehouseRequest : AbstractMessage
    {
        /// <summary>
        /// Warehouse Id
        /// </summary>
        public int WarehouseId { get; set; }


        /// <summary>
        /// Order Date
        /// </summary>
        public DateTime Date { get; set; }


        /// <summary>
        /// Order lines proposal to use as a base for the purchase orders
        /// </summary>
        public OrderLineProposalDTO[] Proposal { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreatePurchaseOrdersFromProposalsByWarehouseRequest()
        {
            // Zero is only the value before the caller sets the warehouse the orders are created
            // for.
            WarehouseId = 0;
            // An empty array rather than null keeps Proposal.Length readable for the debugger
            // display when no lines are proposed.
            Proposal = [];
            // DateTime.MinValue is only the value before the caller sets the order date; the date
            // is sent as it stands.
            Date = DateTime.MinValue;
        }
    }
}
