/*
 * Holds two decimal cost figures and an array of CostPriceByWarehouseDTO entries, one per
 * warehouse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetCostPricesResponse : AbstractMessage
    {
        #region Properties

        public decimal AvgCostPrice { get; set; }
        public decimal WeightedAvgCostPrice { get; set; }
        public CostPriceByWarehouseDTO[] CostPrices { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts both averages at zero and CostPrices as an empty array, so a response with no
        /// data reads as zeros and zero entries rather than nulls.
        /// </summary>
        public GetCostPricesResponse()
        {
            AvgCostPrice = decimal.Zero;
            WeightedAvgCostPrice = decimal.Zero;
            CostPrices = new CostPriceByWarehouseDTO[0];
        }

        #endregion
    }
}
