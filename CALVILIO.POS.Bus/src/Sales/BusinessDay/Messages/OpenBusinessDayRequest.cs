/*
 * Request to open a business day with an initial cash amount, the business day to open, and
 * optionally the system business day the caller expects.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class OpenBusinessDayRequest: AbstractMessage
    {
        public OpenBusinessDayRequest()
        {
            InitialAmount = 0;
            BusinessDay = DateTime.MinValue;
            // ExpectedSystemBusinessDay is nullable and starts null. BusinessDay cannot be null,
            // so it defaults to DateTime.MinValue and InitialAmount defaults to zero.
            ExpectedSystemBusinessDay = null;
        }
        public decimal InitialAmount { get; set; }
        public DateTime BusinessDay { get; set; }
        public DateTime? ExpectedSystemBusinessDay { get; set; }
    }
}
