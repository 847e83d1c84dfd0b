/*
 * Maps a Production to its edition DTO for a given user id.
 */
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Services
{
	public interface IProductionForEditionMapper
	{
		ProductionForEditionDTO Map(Production production, int userId);
	}
}
