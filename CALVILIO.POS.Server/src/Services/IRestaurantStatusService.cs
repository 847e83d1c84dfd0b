/*
 * Produces a restaurant status DTO for a given POS.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
    public interface IRestaurantStatusService
	{
		RestaurantStatusDTO GetStatus(PosBase pos);
	}
}
