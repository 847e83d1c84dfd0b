using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to create restock proposals by a warehouse
    /// </summary>
    [DebuggerDisplay("WarehouseId = {WarehouseId}, FamilyIds.Length = {FamilyIds.Length}, CategoryIds.Length = {CategoryIds.Length}, IncludeAllProducts = {IncludeAllProducts}, FromDate = {FromDate}")]
    [TypeScriptMessage]
    public class CreateRestockProposalsByWarehouseRequest : AbstractMessage
    {
        /// <summary>
        /// Warehouse
        /// </summary>
        public int WarehouseId { get; set; }


        /// <summary>
        /// IDs of the families to filter
        /// </summary>
        public int[] FamilyIds { get; set; }


        /// <summary>
        /// IDs of the categories to filter
        /// </summary>
        public int[] CategoryIds { get; set; }


        /// <summary>
        /// Flag that represents if we need to include all products with min-max or just the available ones
        /// </summary>
        public bool IncludeAllProducts { get; set; }


        /// <summary>
        /// Show stock of elements from this date
        /// </summary>
        public DateTime FromDate { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreateRestockProposalsByWarehouseRequest()
        {
            // Zero is only the value before the caller sets the warehouse the proposals are made
            // for.
            WarehouseId = 0;
            // Empty arrays rather than null keep FamilyIds.Length readable in the debugger display
            // when no family filter is given.
            FamilyIds = [];
            // Empty rather than null, like FamilyIds, so CategoryIds.Length can always be shown in
            // the debugger display.
            CategoryIds = [];
            // Off unless the caller asks, so by default only available products are proposed, not
            // every product with a min-max.
            IncludeAllProducts = false;
            // Taken from SystemTime.Today() when the request object is built, not when it is
            // handled, so a request created before midnight still carries that day's date.
            FromDate = SystemTime.Today();
        }
    }
}
