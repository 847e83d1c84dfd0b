/*
 * Specializes the generic get-all request and response for loss records, typed to
 * StockChangeInListDTO.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetAllLossRequest : GetAllRequest<StockChangeInListDTO>
    {
        #region Constructors

        public GetAllLossRequest()
        {
        }

        #endregion
    }

    [TypeScriptMessage]
    public class GetAllLossReponse : GetAllResponse<StockChangeInListDTO>
    {
        #region Constructors

        /// <summary>
        /// All starts as an empty array, so a response with no losses lists none rather than null.
        /// </summary>
        public GetAllLossReponse()
        {
            All = new StockChangeInListDTO[] { };
        }

        #endregion

        #region Members

        /// <summary>
        /// Overrides the base class's All property.
        /// </summary>
        public override StockChangeInListDTO[] All { get; set; }

        #endregion

    }
}
