/*
 * Response that holds the current business day. The value is nullable and null by default, so
 * consumers must handle a missing day.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class GetCurrentBusinessDayResponse : AbstractMessage
    {
        public GetCurrentBusinessDayResponse()
        {
            BusinessDay = null;
        }

        public DateTime? BusinessDay { get; set; }
    }
}
