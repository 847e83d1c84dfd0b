/*
 * Declares read queries for sales orders. They look up pending orders by text, product ids or a
 * single id, list orders within a business-day range or a delivery-date range, and fetch line
 * details for a set of order ids. Several queries take an isForTraining flag, and some narrow
 * results by SalesOrderType.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{
	public interface ISalesOrderDAO
	{
		IEnumerable<SalesOrderDTO> GetPendingSalesOrdersByText(string text, bool isForTraining, SalesOrderType[] types);
		IEnumerable<SalesOrderInListDTO> GetSalesOrdersBetweenBusinessDay(DateTime from, DateTime to, int[] posGroupIds);
		IEnumerable<SalesOrderInListDTO> GetPendingSalesOrdersByProduct(int[] productIds);
		SalesOrderDTO GetPendingSalesOrderById(int orderId, bool isForTraining);
		/// <summary>
		/// statuses defaults to null, and includeFrozen and isForTraining default to false. Callers
		/// that pass only the range and the types get those values.
		/// </summary>
		IEnumerable<SalesOrderDTO> GetSalesOrdersByDeliveryDate(DateTime from, DateTime to, SalesOrderType[] types,
			DeliveryStatus[] statuses = null, bool includeFrozen = false, bool isForTraining = false);
		IEnumerable<SalesOrderLineDetailsDTO> GetSalesOrderLineDetailsByIds(int[] salesOrdersIds);

	}
}
