/*
 * Returns LotInListDTO items in Lots, the same element type used by both stock-filtered lot
 * searches. The array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchLotsResponse : AbstractMessage
    {
        #region Properties

        public LotInListDTO[] Lots { get; set; }

        #endregion

        #region Constructors

        public SearchLotsResponse()
        {
            Lots = new LotInListDTO[0];
        }

        #endregion
    }
}
