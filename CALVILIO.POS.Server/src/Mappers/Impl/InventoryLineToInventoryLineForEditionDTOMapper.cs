using System;

using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Represents an inventory line mapper to convert InventoryLine domain objects to the Data Transfer Object InventoryLineForEditionDTO.
    /// </summary>
    public class InventoryLineToInventoryLineForEditionDTOMapper : IMapper<InventoryLine, InventoryLineForEditionDTO>
    {
        /// <summary>
        /// Represents a product mapper to convert StockedProduct domain objects to the Data Transfer Object StockedProductDTO.
        /// </summary>
        private readonly IMapper<StockedProduct, StockedProductDTO> productMapper;

        #region constructor

        /// <summary>
        /// Initializes a new instance of the Server.Mappers.Impl.InventoryLineToInventoryLineForEditionDTOMapper with the productMapper parameter.
        /// </summary>
        /// <param name="productMapper">Represents a product mapper to convert StockedProduct domain objects to the Data Transfer Object StockedProductDTO.</param>
        public InventoryLineToInventoryLineForEditionDTOMapper(IMapper<StockedProduct, StockedProductDTO> productMapper)
        {
            // The product mapper is stored without a null check, so each Map call depends on it
            // being supplied.
            this.productMapper = productMapper;
        }

        #endregion

        /// <summary>
        /// Converts an InventoryLine domain object to its corresponding Data Transfer Object.
        /// </summary>
        /// <param name="source">The domain object.</param>
        /// <returns>The corresponding Data Transfer Object.</returns>
        public InventoryLineForEditionDTO Map(InventoryLine source)
        {
            // Expected and actual figures are copied straight through with no conversion, so the
            // stock amounts stay in the sale unit as the domain gives them. The total cost is
            // copied, not recomputed here.
            return new InventoryLineForEditionDTO
            {
                Id                      = source.Id,
                Product                 = productMapper.Map(source.Product),
                ExpectedStockInSaleUnit = source.ExpectedStockInSaleUnit,
                ExpectedCostPrice       = source.ExpectedCostPrice,
                ActualStockInSaleUnit   = source.ActualStockInSaleUnit,
                ActualCostPrice         = source.ActualCostPrice,
                TotalCostPrice          = source.TotalCostPrice
                                        
            };
        }
    }
}
