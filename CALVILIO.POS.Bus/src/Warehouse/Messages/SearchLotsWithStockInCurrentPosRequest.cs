/*
 * Has the same fields as SearchLotsRequest plus CurrentSaleCenterId, but it does not implement
 * IHubClientToHubMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchLotsWithStockInCurrentPosRequest : AbstractMessage
    {
        #region Properties

        public string NumberPattern { get; set; }
        public int? ProductId { get; set; }
        public bool ExactMatch { get; set; }
        public int CurrentSaleCenterId { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// All four fields start at neutral values. ProductId starts at 0 although it is nullable,
        /// and CurrentSaleCenterId also starts at 0.
        /// </summary>
        public SearchLotsWithStockInCurrentPosRequest()
        {
            NumberPattern = "";
            ProductId = 0;
            ExactMatch = false;
            CurrentSaleCenterId = 0;
        }

        #endregion
    }
}
