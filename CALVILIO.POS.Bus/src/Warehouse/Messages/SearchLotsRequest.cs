/*
 * Also implements IHubClientToHubMessage, which the current-POS lot search request does not.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchLotsRequest : AbstractMessage, IHubClientToHubMessage
    {
        #region Properties

        public string NumberPattern { get; set; }
        public int? ProductId { get; set; }
        public bool ExactMatch { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// ProductId is nullable but starts at 0, not null. NumberPattern starts empty and
        /// ExactMatch false.
        /// </summary>
        public SearchLotsRequest()
        {
            NumberPattern = "";
            ProductId = 0;
            ExactMatch = false;
        }

        #endregion
    }
}
