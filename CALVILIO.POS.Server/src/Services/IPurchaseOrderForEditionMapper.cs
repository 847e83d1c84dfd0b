/*
 * Maps a PurchaseOrder to its edition DTO for a user id.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Services;

public interface IPurchaseOrderForEditionMapper
{
	PurchaseOrderForEditionDTO Map(PurchaseOrder source, int userId);
}
