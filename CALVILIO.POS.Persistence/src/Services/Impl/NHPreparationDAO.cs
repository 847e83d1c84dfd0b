/*
 * Reads and updates the kitchen preparation state of ticket lines through the current NHibernate
 * session. The two finders run named queries filtered by a display's sale centers, preparation
 * types and preparation orders. The private transformer turns each flat result row into a Tuple,
 * then groups the rows by ticket line into one PreparationItemDTO with its add-ins. Raw SQL
 * methods use the PreparationHasBeenUploaded flag: they list lines whose flag is 0, set it to 1
 * for given ids, and reset it to 0 whenever a line is served or accepted, so changed lines are
 * listed again. NullPreparationDAO implements the same interface with empty results and writes
 * that do nothing.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StringSplitOptions = System.StringSplitOptions;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHPreparationDAO : IPreparationDAO
    {
        [UnitOfWork]
        public PreparationItemDTO[] FindPreparationItems(KitchenDisplay display)
        {
            // The display's collections are reduced to id arrays because SetParameterList binds
            // plain value lists into the named queries.
            int[] saleCenterIds = display.SaleCenters.Select(x => x.Id).ToArray();
            int[] preparationTypeIds = display.PreparationTypes.Select(x => x.Id).ToArray();
            int[] preparationOrderIds = display.PreparationOrders.Select(x => x.Id).ToArray();

            // Only secondaryStatuses gets -1 appended, so that list is never empty: a display with
            // no secondary statuses binds just {-1}. Main statuses are bound as they stand.
            var result = UnitOfWork.CurrentSession
                .GetNamedQuery("FindPreparationItems")
                .SetParameterList("saleCenterIds", saleCenterIds)
                .SetParameterList("preparationTypeIds", preparationTypeIds)
                .SetParameterList("preparationOrderIds", preparationOrderIds)
                .SetParameterList("mainStatuses", display.MainLineStatuses)
                .SetParameterList("secondaryStatuses", 
                    display.SecondaryLineStatuses.Cast<int>().Concat(new[] {-1}))
                .SetResultTransformer(new PreparationItemResultTransformer())
                .List<PreparationItemDTO>()
                .ToArray();
            
            return result;
        }

        /// <summary>
        /// Limits results to a 30-minute window ending now, and uses the same display filters as
        /// FindPreparationItems. includeSiblingItems is only passed through to the named query. For
        /// example, at 12:40:15 the from parameter is 12:10:15.
        /// </summary>
        [UnitOfWork]
        public PreparationItemDTO[] FindLastUpdatedPreparationItems(KitchenDisplay display, bool includeSiblingItems)
        {
            int[] saleCenterIds = display.SaleCenters.Select(x => x.Id).ToArray();
            int[] preparationTypeIds = display.PreparationTypes.Select(x => x.Id).ToArray();
            int[] preparationOrderIds = display.PreparationOrders.Select(x => x.Id).ToArray();
            // Truncated to whole seconds, so the window start has no fractional part.
            var now = SystemTime.NowTruncToSeconds();
            
            var result = UnitOfWork.CurrentSession
                .GetNamedQuery("FindLastUpdatedPreparationItems")
                .SetParameter("from", now.AddMinutes(-30))
                .SetParameter("includeSiblingItems", includeSiblingItems)
                .SetParameterList("saleCenterIds", saleCenterIds)
                .SetParameterList("preparationTypeIds", preparationTypeIds)
                .SetParameterList("preparationOrderIds", preparationOrderIds)
                .SetResultTransformer(new PreparationItemResultTransformer())
                .List<PreparationItemDTO>()
                .ToArray();
            
            return result;
        }
        
        /// <summary>
        /// Returns ids of lines on frozen tickets that are still flagged as not uploaded and have
        /// been served or cancelled. The coalesce is non-null when either date is set. There is no
        /// ORDER BY, so with more than 500 matches the database picks which 500. The rest still
        /// match on a later call once these are flagged through MarkTicketLinesAsSent.
        /// </summary>
        [UnitOfWork]
        public int[] GetUnsentTicketLineIds()
        {
            string sql = @"
select 
	top 500 l.Id 
from 
	TicketLine l inner join Ticket t on l.TicketId = t.Id 
where 
	t.FrozenDate is not null and 
	l.PreparationHasBeenUploaded = 0 and 
	coalesce(l.ServedAt, l.CancelledAt) is not null";

            return UnitOfWork.CurrentSession
                .CreateSQLQuery(sql)
                .List<int>()
                .ToArray();
        }

        /// <summary>
        /// Lists each ticket once if it has at least one line that is served, not accepted and not
        /// cancelled. These are the same conditions AcceptServedLines applies, except for its
        /// elapsed-time check.
        /// </summary>
        public int[] GetTicketIdsWithNonAcceptedServedLines()
        {
            string sql = @"
select distinct TicketId
from TicketLine
where
    ServedAt is not null
    and ServedAcceptedAt is null
    and CancelledAt is null";

            return UnitOfWork.CurrentSession
                .CreateSQLQuery(sql)
                .List<int>()
                .ToArray();
        }

        /// <summary>
        /// Splits the ticket ids with Partition(500) and runs one UPDATE per part. The accept
        /// timestamp comes from the application clock (now), while the elapsed-time test compares
        /// against the database clock (getdate()). For example, with minutesServed = 5, a line
        /// served at 12:00:00 is only accepted once the database time passes 12:05:00. Accepted
        /// lines get their upload flag reset, so GetUnsentTicketLineIds returns them again if their
        /// ticket is frozen.
        /// </summary>
        [UnitOfWork]
        public void AcceptServedLines(int[] ticketIdsToAccept, int minutesServed)
        {
            var now = SystemTime.NowTruncToSeconds(); // no está dentro el lambda para asegurar que es el mismo valor en todos los barridos
            ticketIdsToAccept.Partition(500).ToList()
                .ForEach(ticketIds =>
                {
                    // Solo se aceptan líneas que llevan `minutesServed` o más minutos en ServedAt.
                    var sql = @"
update TicketLine set
    ServedAcceptedAt = :now,
    PreparationUpdatedAt = :now,
    PreparationHasBeenUploaded = 0
where
    dateadd(mi, :minutes, ServedAt) < getdate()
    and CancelledAt is null -- las líneas canceladas se ignoran
	and ServedAcceptedAt is null
    and TicketId in (:ticketIds)";

                    // Only the current part is bound to :ticketIds, which keeps each IN list to
                    // the size of one part.
                    UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                        .SetParameter("now", now)
                        .SetParameter("minutes", minutesServed)
                        .SetParameterList("ticketIds", ticketIds)
                        .ExecuteUpdate();
                });
        }

        /// <summary>
        /// Sets the flag that GetUnsentTicketLineIds filters on, so these lines drop out of its
        /// results. All ids go into a single IN list without partitioning.
        /// </summary>
        [UnitOfWork]
        public void MarkTicketLinesAsSent(int[] ids)
        {
            string sql = "update TicketLine set PreparationHasBeenUploaded = 1 where Id in (:lineIds)";

            UnitOfWork.CurrentSession
                .CreateSQLQuery(sql)
                .SetParameterList("lineIds", ids)
                .ExecuteUpdate();
        }
        
        /// <summary>
        /// Runs three updates in order, all stamped with one timestamp, and each resets the upload
        /// flag. Step 1 serves every non-cancelled line in status 1, 2 or 3 by moving it to status
        /// 4. Step 2 accepts pending cancellations. Step 3 accepts served lines, including those
        /// step 1 has just moved to status 4. Step 2 must run before step 3: a cancelled line
        /// already in status 4 gets CancellationAcceptedAt in step 2, and step 3's null check then
        /// skips it.
        /// </summary>
        [UnitOfWork]
		public void ServeAllPendingPreparationItems()
		{
            // Read once, so ServedAt, CancellationAcceptedAt, ServedAcceptedAt and
            // PreparationUpdatedAt all get the same value across the three updates.
            var now = SystemTime.NowTruncToSeconds();
            string commonSql;
            
			// Step 1: sets ServedAt and status 4 only on lines with IsCancelled = 0.
			commonSql = @"
update TicketLine set 
	ServedAt = :date, 
	PreparationUpdatedAt = :date, 	
	Status = 4, 
	PreparationHasBeenUploaded = 0 
where 
	Status in (1,2,3) 
	and IsCancelled = 0";

            UnitOfWork.CurrentSession
                .CreateSQLQuery(commonSql)
                .SetParameter("date", now)
                .ExecuteUpdate();

			// Step 2: applies only to cancelled lines whose status is not 0 and whose cancellation
			// is not yet accepted, so lines already accepted keep their earlier timestamp.
			commonSql = @"
update TicketLine set 
	CancellationAcceptedAt = :date, 
	PreparationUpdatedAt = :date, 
	PreparationHasBeenUploaded = 0 
where 
	Status <> 0 
	and IsCancelled = 1 
	and CancellationAcceptedAt is null";

            UnitOfWork.CurrentSession
                .CreateSQLQuery(commonSql)
                .SetParameter("date", now)
                .ExecuteUpdate();

			// Step 3: requires status 4 and no cancellation acceptance; it finds the rows written
			// by step 1 and leaves out the rows written by step 2.
			commonSql = @"
update TicketLine set
	ServedAcceptedAt = :date,
	PreparationHasBeenUploaded = 0,
	PreparationUpdatedAt = :date
where
	Status = 4
	and ServedAcceptedAt is null
	and CancellationAcceptedAt is null";

            UnitOfWork.CurrentSession
                .CreateSQLQuery(commonSql)
                .SetParameter("date", now)
                .ExecuteUpdate();
		}

        /// <summary>
        /// NHibernate calls TransformTuple for each row and then TransformList once on the whole
        /// list. This result transformer therefore first builds one Tuple per row and then merges
        /// the rows of the same ticket line.
        /// </summary>
        private class PreparationItemResultTransformer : IResultTransformer
        {
            public object TransformTuple(object[] tuple, string[] aliases)
            {
                // Maps column alias to value. A duplicate alias makes Dictionary.Add throw, and a
                // missing column makes the indexer reads below throw KeyNotFoundException.
                var row = new Dictionary<string, object>();
                for (int i=0; i<tuple.Length; i++)
                {
                    row.Add(aliases[i], tuple[i]);
                }

                // Non-nullable fields are converted directly. Convert.ToString turns a null into
                // an empty string, and Convert.ToInt32 turns a null into 0, which the add-in and
                // ingredient handling below relies on.
                var ticketId = Convert.ToInt32(row["TicketId"]);
                var ticketLineId = Convert.ToInt32(row["TicketLineId"]);
                var quantity = Convert.ToDecimal(row["Quantity"]);
                var friendlyName = Convert.ToString(row["FriendlyName"]);
                var saleCenterName = Convert.ToString(row["SaleCenterName"]);
                var saleLocationName = Convert.ToString(row["SaleLocationName"]);
                var status = (TicketLineStatus) Convert.ToInt32(row["Status"]);
                var notes = Convert.ToString(row["Notes"]);
                var isCancelled = Convert.ToBoolean(row["IsCancelled"]);
                var updatedAt = Convert.ToDateTime(row["UpdatedAt"]);
                var orderedAt = Convert.ToDateTime(row["OrderedAt"]);
                // Nullable columns are tested for null first, so a missing value stays null
                // instead of becoming 0 or a default date.
                var requestedAt = row["RequestedAt"] == null ? null : (DateTime?) Convert.ToDateTime(row["RequestedAt"]);
                var guests = row["Guests"] == null ? null : (int?) Convert.ToInt32(row["Guests"]);
                var preparationNumber = row["PreparationNumber"] == null ? null : (int?)Convert.ToInt32(row["PreparationNumber"]);
                var seatNumber = row["SeatNumber"] == null ? null : (int?)Convert.ToInt32(row["SeatNumber"]);
                var removedIngredients = Convert.ToString(row["RemovedIngredients"]);
                var hasRecipe = Convert.ToBoolean(row["HasRecipe"]);

                // A null order number or type falls back to 0.
                var saleOrder = new PreparedSaleOrderDTO
                {
                    Serie = Convert.ToString(row["OrderSerie"]),
                    Number = row["OrderNumber"] == null ? 0 : Convert.ToInt32(row["OrderNumber"]),
                    Type = (SalesOrderType)(row["OrderType"] == null ? 0 : Convert.ToInt32(row["OrderType"])),
                };
                
                var preparationOrder = new PreparationOrderDTO
                {
                    Id = Convert.ToInt32(row["PreparationOrderId"]),
                    Name = Convert.ToString(row["PreparationOrderName"]),
                    Priority = Convert.ToInt32(row["PreparationOrderPriority"]),
                };
                
                var product = new PreparedProductDTO
                {
                    SaleFormatName = Convert.ToString(row["SaleFormatName"]),
                    SaleFormatId = Convert.ToInt32(row["SaleFormatId"]),
                    SizeName = Convert.ToString(row["SizeName"]),
                    ColorName = Convert.ToString(row["ColorName"]),
                    PreparationType = new PreparationTypeDTO
                    {
                        Id = Convert.ToInt32(row["PreparationTypeId"]),
                        Name = Convert.ToString(row["PreparationTypeName"]),
                    },
                };
                // Built for every row, even one without an add-in. Its null columns become an
                // empty name and id 0, and CreatePreparationItem drops add-ins with an empty
                // SaleFormatName.
                var addin = new PreparedProductDTO
                {
                    SaleFormatName = Convert.ToString(row["AddinSaleFormatName"]),
                    SaleFormatId = Convert.ToInt32(row["AddinSaleFormatId"]),
                    PreparationType = new PreparationTypeDTO
                    {
                        Id = Convert.ToInt32(row["AddinPreparationTypeId"]),
                        Name = Convert.ToString(row["AddinPreparationTypeName"]),
                    },
                };

                var menuTag = Convert.ToString(row["MenuTag"]);
                var categorySummary = Convert.ToString(row["CategorySummary"]);

                var preparationTimeInMinutes = row["PreparationTimeInMinutes"] == null ? null : (int?) Convert.ToInt32(row["PreparationTimeInMinutes"]);
                var preparationTimeWarningMinutes = row["PreparationTimeWarningMinutes"] == null ? null : (int?) Convert.ToInt32(row["PreparationTimeWarningMinutes"]);
                var servedAcceptedAt = row["ServedAcceptedAt"] == null ? null : (DateTime?) Convert.ToDateTime(row["ServedAcceptedAt"]);

                return new Tuple
                {
                   TicketId = ticketId,
                   TicketLineId = ticketLineId,
                   Quantity = quantity,
                   Status = status,
                   IsCancelled = isCancelled,
                   Product = product,
                   Addin = addin,
                   PreparationNumber = preparationNumber,
                   FriendlyName = friendlyName,
                   PreparationOrder = preparationOrder,
                   Guests = guests,
                   Notes = notes,
                   PreparedSaleOrder = saleOrder,
                   SaleCenterName = saleCenterName,
                   SaleLocationName = saleLocationName,
                   SeatNumber = seatNumber,
                   OrderedAt = orderedAt,
                   RequestedAt = requestedAt,
                   UpdatedAt = updatedAt,
                   MenuTag = menuTag,
                   RemovedIngredients = removedIngredients,
                   CategorySummary = categorySummary,
                   PreparationTimeInMinutes = preparationTimeInMinutes,
                   PreparationTimeWarningMinutes = preparationTimeWarningMinutes,
                   HasRecipe = hasRecipe,
                   ServedAcceptedAt = servedAcceptedAt,
                };
            }

            public IList TransformList(IList collection)
            {
                var tuples = collection.Cast<Tuple>();
                return tuples.GroupBy(tuple => tuple.TicketLineId).Select(CreatePreparationItem).ToList();
            }

            /// <summary>
            /// Takes every scalar field from the first row of the group; only Addins is gathered
            /// across all rows. RemovedIngredients is split on commas and empty pieces are dropped,
            /// so "" gives an empty array and "a,,b" gives [a, b]. IsMenuItem is true when MenuTag
            /// is non-empty.
            /// </summary>
            private PreparationItemDTO CreatePreparationItem(IGrouping<int, Tuple> group)
            {
                var firstTuple = group.First();

                return new PreparationItemDTO
                {
                    Status = firstTuple.Status,
                    PreparationNumber = firstTuple.PreparationNumber,
                    Product = firstTuple.Product,
                    Addins = group.Select(x => x.Addin).Where(x => !String.IsNullOrEmpty(x.SaleFormatName)).ToArray(),
                    Quantity = group.First().Quantity,
                    SaleCenterName = group.First().SaleCenterName,
                    SaleLocationName = group.First().SaleLocationName,
                    PreparationOrder = firstTuple.PreparationOrder,
                    SeatNumber = firstTuple.SeatNumber,
                    Guests = firstTuple.Guests,
                    OrderedAt = firstTuple.OrderedAt,
                    RequestedAt = firstTuple.RequestedAt,
                    UpdatedAt = firstTuple.UpdatedAt,
                    TicketLineId = firstTuple.TicketLineId,
                    FriendlyName = firstTuple.FriendlyName,
                    IsMenuItem = !string.IsNullOrEmpty(firstTuple.MenuTag),
                    MenuTag = firstTuple.MenuTag,
                    SaleOrder = firstTuple.PreparedSaleOrder,
                    TicketId = firstTuple.TicketId,
                    RemovedIngredients = firstTuple.RemovedIngredients.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToArray(),
                    IsCancelled = firstTuple.IsCancelled,
                    Notes = firstTuple.Notes,
                    CategorySummary = firstTuple.CategorySummary,
                    PreparationTimeInMinutes = firstTuple.PreparationTimeInMinutes,
                    PreparationTimeWarningMinutes = firstTuple.PreparationTimeWarningMinutes,
                    HasRecipe = firstTuple.HasRecipe,
                    ServedAcceptedAt = firstTuple.ServedAcceptedAt,
                };
            }
            
            /// <summary>
            /// Holds one flattened query row. Addin is the single add-in on that row. Inside the
            /// transformer this nested name hides System.Tuple.
            /// </summary>
            private class Tuple
            {
                public int TicketId { get; set; }
                public int TicketLineId { get; set; }
                public decimal Quantity { get; set; }
                public string FriendlyName { get; set; }
                public string SaleCenterName { get; set; }
                public string SaleLocationName { get; set; }
                public int? Guests { get; set; }
                public int? PreparationNumber { get; set; }
                public string Notes { get; set; }
                public PreparationOrderDTO PreparationOrder { get; set; }
                public PreparedSaleOrderDTO PreparedSaleOrder { get; set; }
                public int? SeatNumber { get; set; }
                public TicketLineStatus Status { get; set; }
                public PreparedProductDTO Product { get; set; }
                public PreparedProductDTO Addin { get; set; }
                public DateTime OrderedAt { get; set; }
                public DateTime? RequestedAt { get; set; }
                public DateTime? ServedAcceptedAt { get; set; }
                public DateTime UpdatedAt { get; set; }
                public bool IsCancelled { get; set; }
                public string MenuTag { get; set; }
                public string RemovedIngredients { get; set; }
                public string CategorySummary { get; set; }
                public int? PreparationTimeInMinutes { get; set; }
                public int? PreparationTimeWarningMinutes { get; set; }
                public bool HasRecipe { get; set; }
            }
        }
    }
    
    /// <summary>
    /// Satisfies IPreparationDAO without a database. The finders return a new empty array on each
    /// call, and the write methods do nothing.
    /// </summary>
    public class NullPreparationDAO : IPreparationDAO
    {
        public PreparationItemDTO[] FindPreparationItems(KitchenDisplay display)
        {
            return new PreparationItemDTO[] {};
        }

        public PreparationItemDTO[] FindLastUpdatedPreparationItems(KitchenDisplay display, bool includeSiblingItems)
        {
            return new PreparationItemDTO[] {};
        }

        public int[] GetUnsentTicketLineIds()
        {
            return new int[] {};
        }

        public void MarkTicketLinesAsSent(int[] ids)
        {
        }

        public void ServeAllPendingPreparationItems()
        {
        }

        public int[] GetTicketIdsWithNonAcceptedServedLines()
        {
            return new int[] {};
        }

        public void AcceptServedLines(int[] ticketIdsToAccept, int minutesServed)
        {
        }
    }
}
