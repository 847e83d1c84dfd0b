/*
 * Loads the movements of one lot, chosen by lot id, as DTOs for editing.
 */
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Server.Services
{
	public interface ILotMovementLoader
	{
		LotMovementForEditionDTO[] LoadByLotId(int lotId);
	}
}
