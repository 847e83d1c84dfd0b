namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for discounts by user and type report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetDiscountsByUserAndTypeReportRequest:AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetDiscountsByUserAndTypeReportRequest()
        {
            // Both dates default to DateTime.MinValue, so the caller must supply the period.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // PosGroupsIds starts as an empty array, never null.
            PosGroupsIds = new int[0];
        }

        /// <summary>
        /// Gets and sets from date
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets and sets to date
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets and sets posGroups Ids
        /// </summary>
        public int[] PosGroupsIds { get; set; }
    }

    /// <summary>
    /// Get response for discounts per user and discount type report request
    /// </summary>
    [TypeScriptMessage]
    public class GetDiscountsByUserAndTypeReportResponse: AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetDiscountsByUserAndTypeReportResponse()
        {
            // This response shares a file with its request. Report is created eagerly so it is
            // never null on a default-constructed instance.
            Report = new DiscountsByUserAndTypeReportDTO();
        }

        /// <summary>
        /// Gets and sets the discounts by user type and report
        /// </summary>
        public DiscountsByUserAndTypeReportDTO Report { get; set; }
    }
}
