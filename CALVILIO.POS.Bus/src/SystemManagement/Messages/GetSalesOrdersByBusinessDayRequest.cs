/*
 * Request message with a business day range and an array of POS group ids, which starts empty.
 */
using System;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrdersByBusinessDayRequest : PosMessages.AbstractMessage
    {
        public GetSalesOrdersByBusinessDayRequest()
        {
            // default values
            FromBusinessDay = DateTime.MinValue;
            // The range starts at DateTime.MinValue and ends at DateTime.MaxValue, the widest span
            // the type allows, so a sender that sets only one end leaves the other at its extreme.
            ToBusinessDay = DateTime.MaxValue;
			PosGroupIds = new int[0];
        }
    
        public DateTime FromBusinessDay { get; set; }
        public DateTime ToBusinessDay { get; set; }
        public int[] PosGroupIds { get; set; }   
    }
}
