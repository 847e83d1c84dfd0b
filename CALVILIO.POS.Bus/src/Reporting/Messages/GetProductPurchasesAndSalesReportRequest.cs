namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using System;

    /// <summary>
    /// Get request for product purchases and sales quantities
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductPurchasesAndSalesReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductPurchasesAndSalesReportRequest()
        {
            // Both dates default to DateTime.MinValue and must be set. Note that this request has
            // no POS group filter.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // Families and categories are sent as full list DTOs rather than ids, and both start
            // empty, never null.
            Families = new FamilyInListDTO[0];
            Categories = new CategoryInListDTO[0];
            // All three options start false, so by default purchase data does not come from
            // incoming delivery notes and no extra restriction or inclusion applies.
            UseIncomingDeliveryNotesAsPurchaseDataOrigin = false;
            IncludeProductsWithPurchasesAndSalesOnly = false;
            IncludeDeliveryNotes = false;
        }

        /// <summary>
        /// Gets and sets the from date
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets and sets the to date
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets and sets the families to filter
        /// </summary>
        public FamilyInListDTO[] Families { get; set; }

        /// <summary>
        /// Gets and sets the categories to filter
        /// </summary>
        public CategoryInListDTO[] Categories { get; set; }

        /// <summary>
        /// Gets and sets the use incoming delivery notes as purchase data origin
        /// </summary>
        public bool UseIncomingDeliveryNotesAsPurchaseDataOrigin { get; set; }

        /// <summary>
        /// Gets and sets the include delivery notes
        /// </summary>
        public bool IncludeDeliveryNotes { get; set; }

        /// <summary>
        /// Gets and sets the include products with purchases and sales only
        /// </summary>
        public bool IncludeProductsWithPurchasesAndSalesOnly { get; set; }
    }
}
