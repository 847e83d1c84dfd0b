/*
 * Maps a PurchaseInvoice to its edition DTO for a given user id.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Services;

public interface IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper
{
	PurchaseInvoiceForEditionDTO Map(PurchaseInvoice source, int userId);
}
