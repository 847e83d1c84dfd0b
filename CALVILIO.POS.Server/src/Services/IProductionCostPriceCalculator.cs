/*
 * Computes cost prices for a production, either from its production price or from a weighted
 * average price.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Services;

public interface IProductionCostPriceCalculator
{
	CalculatedCostPriceDTO[] FromProductionPrice(ProductionForEditionDTO production);
	CalculatedCostPriceDTO[] FromWeightedAvgPrice(ProductionForEditionDTO production);
}
