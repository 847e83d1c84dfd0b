/*
 * Request message naming one price list by PriceListId, which starts at 0, plus arrays of family
 * ids and category ids.
 */
using System;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetProductMarginsRequest : PosMessages.AbstractMessage
    {
        public GetProductMarginsRequest()
        {
            PriceListId = 0;
            // Array.Empty returns a shared zero-length array, so both id arrays start empty rather
            // than null.
            familyIds = Array.Empty<int>();
            categoryIds = Array.Empty<int>();
        }

        public int PriceListId { get; set; }
        public int[] familyIds { get; set; }
        public int[] categoryIds { get; set; }
    }
}
