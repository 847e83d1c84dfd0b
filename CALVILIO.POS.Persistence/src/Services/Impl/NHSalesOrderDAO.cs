/*
 * Reads sales orders for search, listing and delivery views. Most methods run named queries from
 * the injected IQueryProvider, return an empty result without querying when a filter array is
 * empty, and map rows either by alias onto list DTOs or through SalesOrderTransformer, which
 * assembles a full SalesOrderDTO with customer and address. Line details are instead read by raw
 * SQL on the current unit-of-work session, one query per batch of ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class NHSalesOrderDAO : ISalesOrderDAO
	{
		/// <summary>
		/// Source of every named query used below; set once in the constructor.
		/// </summary>
		private readonly IQueryProvider queryProvider;

		public NHSalesOrderDAO(IQueryProvider queryProvider)
		{
			this.queryProvider = queryProvider;
		}

		public IEnumerable<SalesOrderDTO> GetPendingSalesOrdersByText(string text, bool isForTraining, SalesOrderType[] types)
		{
			if (types.Length == 0)
			{
				return Enumerable.Empty<SalesOrderDTO>();
			}

			return queryProvider.GetNamedQuery("GetPendingSalesOrdersByText")
				.SetParameter("searchText", text)
				.SetParameter("isForTraining", isForTraining)
				.SetParameterList("types", types)
				.SetResultTransformer(new SalesOrderTransformer())
				.List<SalesOrderDTO>();
		}

		public IEnumerable<SalesOrderInListDTO> GetSalesOrdersBetweenBusinessDay(DateTime from, DateTime to, int[] posGroupIds)
		{
			if (!posGroupIds.Any())
			{
				return Enumerable.Empty<SalesOrderInListDTO>();
			}

			return queryProvider.GetNamedQuery("GetSalesOrdersBetweenBusinessDay")
				.SetParameter("from", from)
				.SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
				.SetParameterList("posGroupIds", posGroupIds)
				.SetResultTransformer((Transformers.AliasToBean(typeof (SalesOrderInListDTO))))
				.List<SalesOrderInListDTO>();
		}

		public IEnumerable<SalesOrderInListDTO> GetPendingSalesOrdersByProduct(int[] productIds)
		{
			if (productIds.Length == 0)
			{
				return Enumerable.Empty<SalesOrderInListDTO>();
			}

			// Product ids are bound to the named query as text, not as integers.
			var ids = (from id in productIds
					   select string.Format("{0}", id)).ToArray();

			return queryProvider.GetNamedQuery("GetPendingSalesOrdersByProduct")
				 .SetParameterList("productIds", ids)
				 .SetResultTransformer((Transformers.AliasToBean(typeof(SalesOrderInListDTO))))
				 .List<SalesOrderInListDTO>();
		}

		/// <summary>
		/// UniqueResult gives null when no order matches and throws if more than one row comes
		/// back.
		/// </summary>
		public SalesOrderDTO GetPendingSalesOrderById(int orderId, bool isForTraining)
		{
			return queryProvider.GetNamedQuery("GetPendingSalesOrderById")
				.SetParameter("id", orderId)
				.SetParameter("isForTraining", isForTraining)
				.SetResultTransformer(new SalesOrderTransformer())
				.UniqueResult<SalesOrderDTO>();
		}

		public IEnumerable<SalesOrderDTO> GetSalesOrdersByDeliveryDate(DateTime from, DateTime to, SalesOrderType[] types, DeliveryStatus[] statuses = null, bool includeFrozen = false, bool isForTraining = false)
		{
			// Null types mean every SalesOrderType value; only an empty array short-circuits.
			if (types != null && types.Length == 0)
			{
				return Enumerable.Empty<SalesOrderDTO>();
			}

			// As with types, null statuses mean every DeliveryStatus value, while an empty array
			// returns nothing.
			if (statuses != null && statuses.Length == 0)
			{
				return Enumerable.Empty<SalesOrderDTO>();
			}

			// Unlike GetSalesOrdersBetweenBusinessDay, to is passed as given, with no widening to
			// the end of its day.
			return queryProvider.GetNamedQuery("GetSalesOrderByDeliveryDate")
				.SetParameter("from", from)
				.SetParameter("to", to)
				.SetParameter("includeFrozen", includeFrozen)
				.SetParameterList("types", types ?? Enum.GetValues(typeof(SalesOrderType)).Cast<SalesOrderType>().ToArray())
				.SetParameterList("statuses", statuses ?? Enum.GetValues(typeof(DeliveryStatus)).Cast<DeliveryStatus>().ToArray())
				.SetParameter("isForTraining", isForTraining)
				.SetResultTransformer(new SalesOrderTransformer())
				.List<SalesOrderDTO>();
		}

		public IEnumerable<SalesOrderLineDetailsDTO> GetSalesOrderLineDetailsByIds(int[] salesOrdersIds)
		{
			if (salesOrdersIds.Length == 0)
			{
				return Enumerable.Empty<SalesOrderLineDetailsDTO>();
			}

			var result = new List<SalesOrderLineDetailsDTO>();
			// Ids are turned into strings and split by Partition(500), so each batch becomes its
			// own query and the results are appended in batch order.
			var partitionedIds = salesOrdersIds.Select(x => x.ToString()).Partition(500);
			foreach (var ids in partitionedIds)
			{
				// Each batch is written into the SQL text as a comma list, e.g. ids 5, 9 give
				// "where Id in (5,9)"; with select *, every returned column must have a matching
				// DTO property for AliasToBean.
				result.AddRange(UnitOfWork.CurrentSession.CreateSQLQuery(@"
					select *
					from SalesOrderLineDetails
					where Id in ({0})"
					.F(string.Join(",", ids.ToArray())))
				.SetResultTransformer(Transformers.AliasToBean<SalesOrderLineDetailsDTO>())
				.List<SalesOrderLineDetailsDTO>()
				);
			}
			
			return result;
		}

		/// <summary>
		/// Maps each row by alias name into a dictionary, so the named queries using it must return
		/// every alias read below; a missing alias throws KeyNotFoundException and a duplicate one
		/// throws on Add.
		/// </summary>
		private class SalesOrderTransformer : IResultTransformer
		{
			public object TransformTuple(object[] tuple, string[] aliases)
			{
				var resultRow = new Dictionary<string, object>();
				for (var i = 0; i < tuple.Length; i++)
				{
					resultRow.Add(aliases[i], tuple[i]);
				}

				// Serie and Number are read first because they also build SerialNumber: Serie "A"
				// and Number 42 give "A-000042", and numbers over six digits are not cut.
				var serie = Convert.ToString(resultRow["Serie"]);
				var number = Convert.ToInt32(resultRow["Number"]);
				// Built before the order so AddressSummary can reuse it; Street "Main 1", ZipCode
				// "28001", City "Town" give "Main 1 - (28001 - Town)", and null columns become
				// empty text through Convert.ToString.
				var address = new AddressDTO
				{
					Street = Convert.ToString(resultRow["CustomerStreet"]),
					City = Convert.ToString(resultRow["CustomerCity"]),
					Region = Convert.ToString(resultRow["CustomerRegion"]),
					ZipCode = Convert.ToString(resultRow["CustomerZipCode"])
				};

				// Only DeliveryDate, PreferredPaymentMethodId and TableCompanions keep null; other
				// null columns become 0, false or empty text through Convert, except
				// TicketGlobalId, which must hold a parsable Guid or Guid.Parse throws.
				return new SalesOrderDTO
				{
					Id = Convert.ToInt32(resultRow["Id"]),
					TicketId = Convert.ToInt32(resultRow["TicketId"]),
					TicketGlobalId = Guid.Parse(Convert.ToString(resultRow["TicketGlobalId"])),
					PosId = Convert.ToInt32(resultRow["PosId"]),
					PosName = Convert.ToString(resultRow["PosName"]),
					DeliveryDate = resultRow["DeliveryDate"] == null ? (DateTime?)null : Convert.ToDateTime(resultRow["DeliveryDate"]),
					Customer = new BuyerCustomerDTO
					{
						Id = Convert.ToInt32(resultRow["CustomerId"]),
						Cif = Convert.ToString(resultRow["CustomerCif"]),
						BusinessName = Convert.ToString(resultRow["CustomerBusinessName"]),
						CountryCode = Convert.ToString(resultRow["CustomerCountryCode"]),
						FiscalName = Convert.ToString(resultRow["CustomerFiscalName"]),
						DiscountRate = Convert.ToDecimal(resultRow["CustomerDiscountRate"]),
						Address = address,
						ApplySurcharge = Convert.ToBoolean(resultRow["ApplySurcharge"])
					},
					CreationDate = Convert.ToDateTime(resultRow["CreationDate"]),
					NetAmount = Convert.ToDecimal(resultRow["NetAmount"]),
					Notes = Convert.ToString(resultRow["Notes"]),
					UserName = Convert.ToString(resultRow["UserName"]),
					DeliveryPerson = Convert.ToString(resultRow["DeliveryPerson"]),
					PendingAmount = Convert.ToDecimal(resultRow["PendingAmount"]),
					PrepaidAmount = Convert.ToDecimal(resultRow["PrepaidAmount"]),
					Serie = serie,
					Number = number,
					Location = Convert.ToString(resultRow["Location"]),
					HasOrderedOrRequestedLines = Convert.ToBoolean(resultRow["HasOrderedOrRequestedLines"]),
					SerialNumber = string.Format("{0}-{1:D6}", serie, number),
					CustomerPhone = Convert.ToString(resultRow["CustomerPhone"]),
					CustomerEmail = Convert.ToString(resultRow["CustomerEmail"]),
					DeliveryStatus = (DeliveryStatus)Convert.ToInt32(resultRow["DeliveryStatus"]),
					Type = (SalesOrderType)Convert.ToInt32(resultRow["Type"]),
					IsInvoiced = Convert.ToBoolean(resultRow["IsInvoiced"]),
					IsFrozen = Convert.ToBoolean(resultRow["IsFrozen"]),
					AddressSummary = string.Format("{0} - ({1} - {2})", address.Street, address.ZipCode, address.City),
					PreferredPaymentMethodId = resultRow["PreferredPaymentMethodId"] != null ? Convert.ToInt32(resultRow["PreferredPaymentMethodId"]) : (int?)null,
					PreferredPaymentMethodName = Convert.ToString(resultRow["PreferredPaymentMethodName"]),
					TableCompanions = resultRow["TableCompanions"] != null ? Convert.ToInt32(resultRow["TableCompanions"]) : (int?)null,

					CustomerDocumentNumber = resultRow["CustomerDocumentNumber"] == null ? string.Empty : Convert.ToString(resultRow["CustomerDocumentNumber"])
				};
			}

			/// <summary>
			/// The list is returned as built, with no reordering or removal of duplicates.
			/// </summary>
			public IList TransformList(IList collection)
			{
				return collection;
			}
		}
	}
}
