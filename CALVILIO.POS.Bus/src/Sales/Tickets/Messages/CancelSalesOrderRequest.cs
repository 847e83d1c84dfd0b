/*
 * Request naming a sales order, with optional overrides for the POS, business day and creation
 * date, plus an Audit flag.
 */
using CALVILIO.POS.Bus.Common.Messages;
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelSalesOrderRequest : AbstractMessage
    {
        public CancelSalesOrderRequest()
        {
            this.OrderId = 0;
            this.OverridePosId = null;
            this.OverrideBusinessDay = null;
            this.OverrideCreationDate = null;
            this.Audit = true;
        }

        public int OrderId { get; set; }

        /// <summary>
        /// All three overrides start null, and their nullable types let a sender leave any of them
        /// unset independently. Audit starts true.
        /// </summary>
        public int? OverridePosId { get; set; }

        public DateTime? OverrideBusinessDay { get; set; }

        public DateTime? OverrideCreationDate { get; set; }

        public bool Audit { get; set; }
    }
}
