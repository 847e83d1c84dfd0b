/*
 * Declares sales order operations performed for a sender: create one from a ticket, cancel,
 * reject, and reopen one into a ticket.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services
{
	public interface ISalesOrderService
	{
		/// <summary>
		/// Returns Maybe&lt;SalesOrder&gt;, so a call can complete without producing an order.
		/// </summary>
		Maybe<SalesOrder> Create(SenderDTO sender, int ticketId, CreateSalesOrderParams @params);
		/// <summary>
		/// Reports its outcome as a bool and passes a message through the out parameter.
		/// </summary>
		bool Cancel(SenderDTO sender, int orderId, CancelSalesOrderParams @params, out string errorMessage);
		void Reject(SenderDTO sender, int orderId);
		Ticket Reopen(SenderDTO sender, int orderId, ReopenSalesOrderParams @params);
	}
}
