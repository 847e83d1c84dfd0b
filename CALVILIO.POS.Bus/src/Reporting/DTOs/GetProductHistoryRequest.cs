/*
 * A request message derived from AbstractMessage that names a warehouse, a product and a From/To
 * range. All four start at zero or DateTime.MinValue until the caller sets them.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    [TypeScriptMessage]
    public class GetProductHistoryRequest: AbstractMessage
    {
        public GetProductHistoryRequest()
        {
            WarehouseId = 0;
            ProductId = 0;
            From = DateTime.MinValue;
            To = DateTime.MinValue;
        }

        public int WarehouseId { get; set; }
        public int ProductId { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }
}
