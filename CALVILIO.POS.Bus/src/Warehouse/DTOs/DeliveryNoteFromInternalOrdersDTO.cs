/*
 * Bundles the sales orders, the per-line quantities, the chosen serve mode and a PosId used to
 * build a delivery note from internal orders. RelatedOrderDTO identifies each order by id and
 * business day.
 */
using System;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class DeliveryNoteFromInternalOrdersDTO
    {
        public DeliveryNoteFromInternalOrdersDTO()
        {
            SalesOrders = new RelatedOrderDTO[0];
            // Defaults to CancelPending. The type is written with its full namespace so it cannot
            // be read as the property of the same name.
            InternalOrderServeMode = CALVILIO.POS.Common.Documents.InternalOrderServeMode.CancelPending;
            ExistingServeModes = new CALVILIO.POS.Common.Documents.InternalOrderServeMode[0];
            QuantityByProductLine = new QuantityByProductLineDTO[0];
            PosId = 0;
        }

        public RelatedOrderDTO[] SalesOrders { get; set; }
        public InternalOrderServeMode InternalOrderServeMode { get; set; }
        public QuantityByProductLineDTO[] QuantityByProductLine { get; set; }
        public int PosId { get; set; }
        public CALVILIO.POS.Common.Documents.InternalOrderServeMode[] ExistingServeModes { get; set; }
    }

    public class RelatedOrderDTO
    {
        public RelatedOrderDTO()
        {
            Id = 0;
            // BusinessDay defaults to whatever SystemTime.NowTruncToSeconds returns at
            // construction, rather than to the DateTime default.
            BusinessDay = SystemTime.NowTruncToSeconds();
        }
        public int Id { get; set; }
        public DateTime BusinessDay { get; set; }
    }
}
