/*
 * Request message with a From time and a PriceListId; From starts at DateTime.MinValue, the
 * earliest representable time, and PriceListId starts at 0.
 */
using System;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetUpdatedProductPricesRequest : PosMessages.AbstractMessage
    {
        public GetUpdatedProductPricesRequest()
        {
            // default values
            From = DateTime.MinValue;
			PriceListId = 0;
        }

        public DateTime From { get; set; }
		
		public int PriceListId { get; set; }
    }
}
