/*
 * Adds a PurchaseInvoice on behalf of a sender.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Services
{
	public interface IPurchaseInvoiceService
	{
		void Add(SenderDTO sender, PurchaseInvoice invoice);
	}
}
