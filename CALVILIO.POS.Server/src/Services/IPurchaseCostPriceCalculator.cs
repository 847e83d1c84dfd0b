/*
 * Computes cost prices for an incoming delivery note under a given cost price policy.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Server.Services;

public interface IPurchaseCostPriceCalculator
{
	CalculatedCostPriceDTO[] CalculateCostPrices(PurchaseCostPricePolicy policy, IncomingDeliveryNoteForEditionDTO note);
}
