namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get pos close outs request
    /// </summary>
    [TypeScriptMessage]
    public class GetPosCloseOutsRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetPosCloseOutsRequest()
        {
            // Unlike the report requests, these defaults span MinValue to MaxValue, so an unset
            // request covers every close date instead of an empty range.
            FromCloseDate = DateTime.MinValue;
            ToCloseDate = DateTime.MaxValue;
            // The property here is PosGroupIds, not PosGroupsIds as in the report requests. Client
            // code must use this exact name.
            PosGroupIds = new int[0];
        }

        /// <summary>
        /// Gets and sets the from close date
        /// </summary>
        public DateTime FromCloseDate { get; set; }

        /// <summary>
        /// Gets and sets the to close date
        /// </summary>
        public DateTime ToCloseDate { get; set; }

        /// <summary>
        /// Gets and sets posGroups Ids
        /// </summary>
        public int[] PosGroupIds { get; set; }
    }
}
