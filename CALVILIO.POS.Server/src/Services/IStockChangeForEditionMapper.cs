/*
 * Maps a StockChange domain object to its edition DTO for a given user id.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Services
{
	public interface IStockChangeForEditionMapper
	{
		StockChangeForEditionDTO Map(StockChange source, int userId);
	}
}
