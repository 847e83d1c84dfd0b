/*
 * Request carrying a single DateTime. It is the only message in this group whose attribute sets
 * IsBlocking to true.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using System;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteCashActivityRequest : AbstractMessage
    {
        public DeleteCashActivityRequest()
        {
            // Defaults to DateTime.MinValue, the earliest representable date, until the caller
            // sets a real day.
            this.BeforeBusinessDay = DateTime.MinValue;
        }

        public DateTime BeforeBusinessDay { get; set; }
    }
}
