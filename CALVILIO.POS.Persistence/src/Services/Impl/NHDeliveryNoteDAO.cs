/*
 * Reads delivery notes: pending notes by text or id, split by training flag, list entries by date
 * range and POS groups, and line details for a set of note ids. The named queries come from the
 * injected query provider. Line details use raw SQL on the current unit-of-work session, with the
 * ids written into the statement in batches. Empty id arrays return an empty result without any
 * database call. The private transformer maps each pending-note row into a DeliveryNoteDTO with
 * its nested customer and address.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Services;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHDeliveryNoteDAO : IDeliveryNoteDAO
    {
        private readonly IQueryProvider queryProvider;

        public NHDeliveryNoteDAO(IQueryProvider queryProvider)
        {
            this.queryProvider = queryProvider;
        }

        public IEnumerable<DeliveryNoteDTO> FindPendingByText(string criteria, bool isForTraining)
        {
            var sql = queryProvider.GetNamedQuery("FindPendingDeliveryNotesByText");
            // The search text goes to the named query as given; how it matches is decided by that
            // query.
            sql.SetParameter("criteria", criteria);
			sql.SetParameter("isForTraining", isForTraining);
			return sql.SetResultTransformer(new DeliveryNoteDTOTransformer()).List<DeliveryNoteDTO>();
        }

        public DeliveryNoteDTO FindPendingById(int deliveryNoteId, bool isForTraining)
        {
            var sql = queryProvider.GetNamedQuery("FindPendingDeliveryNoteById");
			sql.SetParameter("id", deliveryNoteId);
			sql.SetParameter("isForTraining", isForTraining);
			// UniqueResult yields null when no pending note matches and throws when more than one
			// row comes back.
			return sql.SetResultTransformer(new DeliveryNoteDTOTransformer()).UniqueResult<DeliveryNoteDTO>();
		}

		public IEnumerable<DeliveryNoteInListDTO> FindByDateRange(DateTime from, DateTime to, int[] posGroupIds)
		{
			// Returns early without touching the database; a null array throws from Any instead.
			if (!posGroupIds.Any())
				return Enumerable.Empty<DeliveryNoteInListDTO>();

			var sql = queryProvider.GetNamedQuery("FindDeliveryNotesBetweenDates");

			// The from value is cut to midnight, and the to value becomes 23:59:59 of its own day,
			// so the whole last day is included whatever time was passed. Any time later than
			// 23:59:59 on that day, such as a fraction of a second after it, falls outside the
			// range.
			sql.SetParameter("from", from.Date);
			sql.SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));
			sql.SetParameterList("posGroupIds", posGroupIds);

			// AliasToBean sets DeliveryNoteInListDTO properties whose names match the query's
			// column aliases.
			return sql.SetResultTransformer(Transformers.AliasToBean(typeof(CALVILIO.POS.Bus.SystemManagement.DTOs.DeliveryNoteInListDTO))).List<DeliveryNoteInListDTO>();
		}

		public IEnumerable<DeliveryNoteLineDetailsDTO> FindLineDetailsByIds(int[] deliveryNoteIds)
		{
			if (!deliveryNoteIds.Any())
				return Enumerable.Empty<DeliveryNoteLineDetailsDTO>();

			// Ids are turned into text and grouped by Partition(2000), and each group runs as its
			// own query. With groups of 2000, 4500 ids would give three queries. ToArray runs
			// every batch before the method returns, while the session is still current.
			return deliveryNoteIds.Select(x => x.ToString()).Partition(2000).SelectMany(ids =>
			{
				// The ids are written into the IN list by string formatting rather than bound as
				// parameters. Each selected column name must match a DeliveryNoteLineDetailsDTO
				// property for AliasToBean to fill it.
				return UnitOfWork.CurrentSession.CreateSQLQuery(@"
											select 
												DeliveryNoteId,
												BusinessDay,
												Serie,
												Number,
												Workplace,
												Pos,
												SaleCenter,
												SaleLocation,
												DeliveryNoteCreationDate,
												CustomerFiscalName,
												CustomerCif,
												CustomerCity,
												CustomerRegion,
												CustomerStreet,
												CustomerZipCode,
												CustomerAccountCode,
												CustomerCountryCode,
												Frozen,
												InvoiceId,
												InvoiceSerie,
												InvoiceNumber,
												InvoiceBusinessDay,
												InvoiceCreationDate,
												UserName,
												LineType,
												IsLine,
												MajorGroup,
												Family,
												SaleFormat,
												OfferCode,
												Quantity,
												CostPrice,
												ProductPrice,
												DiscountPercentage,
												DiscountCode,
												CashDiscount,
												VatPercentage,
												SurchargePercentage,
												NetAmount,
												GrossAmount,
												TicketCashDiscount,
												TicketDiscountPercentage
											from DeliveryNoteLineDetails
											where DeliveryNoteId in ({0})".F(string.Join(", ", ids.ToArray())))
				                    .SetResultTransformer(Transformers.AliasToBean<DeliveryNoteLineDetailsDTO>())
				                    .List<DeliveryNoteLineDetailsDTO>();
			}).ToArray();
		}

		/// <summary>
		/// Turns one pending-note row into a DeliveryNoteDTO, reading columns by alias rather than
		/// by position.
		/// </summary>
		private class DeliveryNoteDTOTransformer : IResultTransformer
		{
			/// <summary>
			/// Transform a selected values dictionary into a DeliveryNoteDTO
			/// </summary>
			/// <param name="tuple">selected values</param>
			/// <param name="aliases">column names</param>
			/// <returns>DeliveryNoteDTO</returns>
			public object TransformTuple(object[] tuple, string[] aliases)
			{
				// A repeated alias makes Add throw, and any alias read below that the query does
				// not return throws KeyNotFoundException.
				var columnValuesByName = new Dictionary<string, object>();

				for (var i = 0; i < tuple.Length; i++)
					columnValuesByName.Add(aliases[i], tuple[i]);

				// Guid.Parse throws if TicketGlobalId is not a GUID string. TicketType is cast
				// from the stored integer with no range check. TableCompanions is the only
				// nullable field: its explicit null test keeps null, where Convert.ToInt32 would
				// give 0.
				var dto = new DeliveryNoteDTO
										{
											Id = Convert.ToInt32(columnValuesByName["Id"]),
											TicketGlobalId = Guid.Parse(Convert.ToString(columnValuesByName["TicketGlobalId"])),
											Serie = Convert.ToString(columnValuesByName["Serie"]),
											Number = Convert.ToInt32(columnValuesByName["Number"]),
											Customer = new BuyerCustomerDTO
														{
															Id = Convert.ToInt32(columnValuesByName["CustomerId"]),
															Cif = Convert.ToString(columnValuesByName["CustomerCif"]),
															BusinessName = Convert.ToString(columnValuesByName["CustomerBusinessName"]),
															CountryCode = Convert.ToString(columnValuesByName["CustomerCountryCode"]),
															FiscalName = Convert.ToString(columnValuesByName["CustomerFiscalName"]),
															DiscountRate = Convert.ToDecimal(columnValuesByName["CustomerDiscountRate"]),
															Address = new AddressDTO
															{
																Street = Convert.ToString(columnValuesByName["CustomerStreet"]),
																City = Convert.ToString(columnValuesByName["CustomerCity"]),
																Region = Convert.ToString(columnValuesByName["CustomerRegion"]),
																ZipCode = Convert.ToString(columnValuesByName["CustomerZipCode"])
															},
															ApplySurcharge = Convert.ToBoolean(columnValuesByName["ApplySurcharge"])
														},
											CustomerPhone = Convert.ToString(columnValuesByName["CustomerPhone"]),
											CreationDate = Convert.ToDateTime(columnValuesByName["CreationDate"]),
											NetAmount = Convert.ToDecimal(columnValuesByName["NetAmount"]),
											Notes = Convert.ToString(columnValuesByName["Notes"]),
											CustomerDocumentNumber = Convert.ToString(columnValuesByName["CustomerDocumentNumber"]),
											User = Convert.ToString(columnValuesByName["User"]),
											TicketType = (TicketType)Convert.ToInt32(columnValuesByName["TicketType"]),
											PrepaidAmount = Convert.ToDecimal(columnValuesByName["PrepaidAmount"]),
											PendingAmount = Convert.ToDecimal(columnValuesByName["PendingAmount"]),
											TicketId = Convert.ToInt32(columnValuesByName["TicketId"]),
											Location = Convert.ToString(columnValuesByName["Location"]),
											PosId = Convert.ToInt32(columnValuesByName["PosId"]),
											PosName = Convert.ToString(columnValuesByName["PosName"]),
											ServiceChargeGross = Convert.ToDecimal(columnValuesByName["ServiceChargeGross"]),
											AppliedServiceChargeVatRate = Convert.ToDecimal(columnValuesByName["AppliedServiceChargeVatRate"]),
											AppliedServiceChargeSurchargeRate = Convert.ToDecimal(columnValuesByName["AppliedServiceChargeSurchargeRate"]),
											TableCompanions = columnValuesByName["TableCompanions"] != null ? (int?)Convert.ToInt32(columnValuesByName["TableCompanions"]) : null
										};

            return dto;
        }

        /// <summary>
        /// Already implemented by NHibernate
        /// </summary>
        /// <param name="collection">A NHibernate List of DeliveryNoteDTO</param>
        /// <returns>the same List</returns>
        public IList TransformList(IList collection)
        {
            // Rows are already complete after TransformTuple, so the list is returned as is.
            return collection;
        }
    }
}
}
