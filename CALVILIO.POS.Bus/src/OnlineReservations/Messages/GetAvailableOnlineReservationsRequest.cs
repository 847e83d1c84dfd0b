/*
 * Request for online reservations available on Date for the table named by IdTable; Date starts at
 * MinValue and IdTable as an empty string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.OnlineReservations.Messages
{
    [TypeScriptMessage]
    public class GetAvailableOnlineReservationsRequest : AbstractMessage
    {
        public GetAvailableOnlineReservationsRequest()
        {
            Date = DateTime.MinValue;
            IdTable = string.Empty;
        }

        public DateTime Date { get; set; }
        public string IdTable { get; set; }
    }
}
