/*
 * Adds a PurchaseOrder for a sender, with a flag to disable audit.
 */
using System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Services
{
	public interface IPurchaseOrderService
	{
		void Add(SenderDTO sender, PurchaseOrder order, Boolean disableAudit);
	}
}
