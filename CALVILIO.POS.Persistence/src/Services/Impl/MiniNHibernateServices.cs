/*
 * Provides NHibernate data access in which every query runs on UnitOfWork.CurrentSession, so each
 * call needs an active unit of work. Most classes run raw SQL or named queries and map result
 * columns onto DTO properties by alias through AliasToBean. MiniQueryProvider resolves named
 * queries with a "Mini." prefix, and NHMigrationDAO uses it only for the invoice migration update.
 * The lot and serial-number searches return aggregated stock rows. MiniNHStatsDao and
 * NullLotRepository stand in with empty results or no-op behavior.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Bus.TicketMigration.DTOs;
using NHibernate;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class MiniQueryProvider : IQueryProvider
	{
		public IQuery GetNamedQuery(string name)
		{
			// The prefix maps a name such as "MigrateInvoice" to "Mini.MigrateInvoice", and
			// SetTimeout gives each query 150 seconds.
			return UnitOfWork.CurrentSession.GetNamedQuery(string.Format("Mini.{0}", name)).SetTimeout(150);
		}
	}

	public class MiniNHDisplayOrderDAO : NHDisplayOrderDAO
	{
		protected override void InsertIndexedGroup(string key)
		{
			// The Id is taken from the sqIndexedGroup sequence inside the insert itself, so no
			// separate round trip is needed to fetch it.
			UnitOfWork.CurrentSession
				.CreateSQLQuery("insert into IndexedGroup(Id, KeyName) values(next value for sqIndexedGroup, :keyName)")
				.SetParameter("keyName", key)
				.ExecuteUpdate();
		}
	}

	public class MiniNHStatsDao : NHStatsDAO
	{
		public MiniNHStatsDao(
			ICompanyRepository companyRepository,
			IPosRepository posRepository,
			IQueryProvider queryProvider,
			INotificationFactory notificationFactory,
			IObjectPersister<ServerSettings> serverSettingsStore,
			IBalanceReportDAO balanceReportDAO
		)
			: base(
				companyRepository,
				posRepository,
				queryProvider,
				notificationFactory,
				serverSettingsStore,
				balanceReportDAO
			)
		{ }

		public override MajorGroupSalesStats[] GetMajorGroupSales()
		{
			// An empty array rather than null lets callers enumerate the result without a null
			// check.
			return new MajorGroupSalesStats[0];
		}
	}

	public class NHCouponSettingsDAO : ICouponSettingsDAO
	{
		public IEnumerable<int> GetCouponProductIds()
		{
			return UnitOfWork.CurrentSession.CreateSQLQuery("select ProductId from CouponProduct")
				.List<int>();
		}

		public void SetCouponProducts(IEnumerable<int> productsIds)
		{
			// This replaces the whole list: every existing row is deleted, then one insert runs
			// per id. An empty input leaves the table empty, and a repeated id is inserted once
			// per occurrence.
			UnitOfWork.CurrentSession.CreateSQLQuery("delete from CouponProduct").ExecuteUpdate();
			productsIds.Each(id => UnitOfWork.CurrentSession
				.CreateSQLQuery("insert into CouponProduct(ProductId) values(:id)")
				.SetParameter("id", id)
				.ExecuteUpdate());
		}
	}

	public class NHMigrationDAO : IMigrationDAO
	{
		private readonly IQueryProvider queryProvider;

		public NHMigrationDAO(IQueryProvider queryProvider)
		{
			this.queryProvider = queryProvider;
		}


		public MigrationOptionsDTO GetMigrationOptions(DateTime lastDayToMigrate)
		{
			// This named query goes through the session directly, so it gets neither the "Mini."
			// prefix nor the provider's timeout.
			var dto = UnitOfWork.CurrentSession.GetNamedQuery("GetMigrationOptions")
				.SetDateTime("businessDay", lastDayToMigrate)
				.SetResultTransformer(Transformers.AliasToBean(typeof(MigrationOptionsDTO)))
				.UniqueResult<MigrationOptionsDTO>();

			// These lines seed the editable defaults: the desired amount starts equal to the
			// original, and no reduction is applied.
			dto.DesiredGrossAmount = dto.OriginalGrossAmount;
			dto.LastDayToMigrate = lastDayToMigrate;
			dto.ReplaceWithAmountsFromTo = 1m;
			dto.ReplaceWithAmountUpTo = 3m;
			dto.ReducedAmount = 0;
			dto.ReducedPercentage = 0;
			
			return dto;
		}


		public void Migrate(int invoiceIdToMigrate, int invoiceIdToCopyBodyFrom)
		{
			// Unlike GetMigrationOptions, this call resolves "Mini.MigrateInvoice" through the
			// provider and gets the 150-second timeout.
			this.queryProvider.GetNamedQuery("MigrateInvoice")
				.SetParameter("idToMigrate", invoiceIdToMigrate)
				.SetParameter("idSource", invoiceIdToCopyBodyFrom)
				.ExecuteUpdate();
		}

		public void DeleteMigratedFrom(DateTime businessDay)
		{
			// Payments and items are deleted before the invoices, because their subqueries find
			// rows through the Invoice table. The bound is inclusive, so invoices on the given
			// business day are removed too.
			UnitOfWork.CurrentSession.CreateSQLQuery(@"
				delete from DocumentPayment 
				where InvoiceId in (select Id from Invoice where [Profile] = 1 and BusinessDay >= :bd)
				")
				.SetParameter("bd", businessDay)
				.ExecuteUpdate();

			UnitOfWork.CurrentSession.CreateSQLQuery(@"
				delete from InvoiceItem
				where InvoiceId in (select Id from Invoice where [Profile] = 1 and BusinessDay >= :bd)
				")
				.SetParameter("bd", businessDay)
				.ExecuteUpdate();

			UnitOfWork.CurrentSession.CreateSQLQuery(@"
				delete from Invoice where [Profile] = 1 and BusinessDay >= :bd
				")
				.SetParameter("bd", businessDay)
				.ExecuteUpdate();
		}
	}

	public class NHLotSearchService : ILotSearchService
	{
		public IEnumerable<LotInListDTO> FindByExactNumber(string lotNumber, int? productId)
		{
			// A null or empty number, or a null or zero productId, switches off that filter. The
			// left join keeps lots that have no movements, and their Stock comes back null.
			// LastPurchaseDate is the latest date among movements of type 0.
			return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	l.Id Id,
	l.Number Number,
	l.ProductId ProductId,
	p.Name ProductName,
	l.PackingDate PackingDate,
	l.ExpirationDate ExpirationDate,
	sum(m.QuantityInSaleUnit) Stock,
	max(case m.Type when 0 then m.Date else null end) LastPurchaseDate
from 
	Lot l 
	inner join Product p
		on l.ProductId = p.Id
	left outer join LotMovement m
		on l.Id = m.LotId
where
	(:number is null or :number = '' or :number = l.Number) 
	and (:productId is null or :productId = 0 or :productId = l.ProductId)
group by
	l.Id,
	l.Number,
	l.ProductId,
	p.Name,
	l.PackingDate,
	l.ExpirationDate")
			.SetParameter("number", lotNumber)
			.SetParameter("productId", productId)
			.SetResultTransformer(Transformers.AliasToBean<LotInListDTO>())
			.List<LotInListDTO>();
		}

		public IEnumerable<LotInListDTO> SearchBy(string number, int productId)
		{
			// The number is matched as a substring, so "A1" becomes "%A1%". A null number becomes
			// "%%" through string concatenation, which matches every non-null number. The product
			// id must match exactly.
			return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	l.Id Id,
	l.Number Number,
	l.ProductId ProductId,
	p.Name ProductName,
	l.PackingDate PackingDate,
	l.ExpirationDate ExpirationDate,
	sum(m.QuantityInSaleUnit) Stock,
	max(case m.Type when 0 then m.Date else null end) LastPurchaseDate
from 
	Lot l 
	inner join Product p
		on l.ProductId = p.Id
	left outer join LotMovement m
		on l.Id = m.LotId
where
	l.Number like :number
	and :productId = l.ProductId
group by
	l.Id,
	l.Number,
	l.ProductId,
	p.Name,
	l.PackingDate,
	l.ExpirationDate")
			.SetParameter("number", "%" + number + "%")
			.SetParameter("productId", productId)
			.SetResultTransformer(Transformers.AliasToBean<LotInListDTO>())
			.List<LotInListDTO>();
		}
	}

	public class NHSerialNumberSearchService : ISerialNumberSearchService
	{
		public IEnumerable<SerialNumberMovementDTO> SearchBy(string serialNumber, int? productId)
		{
			// An empty serialNumber disables the serial filter, and rows with a null SerialNumber
			// always pass. With a null serialNumber, both comparisons are unknown, so only
			// null-serial rows match. A null productId disables the product filter.
			const string includeQuery = @"
				select
					  s.SerialNumber ""SerialNumber"",
					  s.Type ""Type"",
					  s.Date ""Date"",
					  s.ProductId ""ProductId"",
					  s.ProductName ""ProductName"",
					  s.QuantityInSaleUnit ""Quantity"",
					  w.Id ""WarehouseId"",
					  w.Name ""WarehouseName""
				from
					  Warehouse w inner join SerialNumberMovement s on s.WarehouseId = w.Id
				where 
					  (s.SerialNumber = :serialNumber or :serialNumber = '' or s.SerialNumber is null) and
					  (s.ProductId = :productId or :productId is null)
				";

			return UnitOfWork.CurrentSession.CreateSQLQuery(includeQuery)
				.SetParameter("serialNumber", serialNumber)
				.SetParameter("productId", productId)
				.SetResultTransformer(Transformers.AliasToBean<SerialNumberMovementDTO>())
				.List<SerialNumberMovementDTO>();
		}

		public IEnumerable<SerialNumberStockDTO> GetSerialNumbersStock()
		{
			// Every product is paired with every warehouse. A pair is kept when either its
			// movement stock or its serial-number count sums to a nonzero value, and a missing
			// side becomes 0. For example, stock 5 with no serial movements gives Stock 5 and
			// SerialNumberCount 0. Only undeleted products with HasTraceability = 1 and
			// TraceabilityMode = 1 are listed.
			const string includeQuery = @"
select
      p.Id ProductId,
      p.Name ProductName,
	  w.Id WarehouseId,
	  w.Name WarehouseName,
      isnull(s.Quantity, 0) Stock,
      isnull(sn.Quantity, 0) SerialNumberCount
from
      Product p cross join warehouse w
      left outer join (
            select ProductId, WarehouseId, sum(QuantityInSaleUnit) Quantity
            from Movement
            group by WarehouseId, ProductId
            having sum(QuantityInSaleUnit) <> 0
      ) s on p.Id = s.ProductId and w.Id = s.WarehouseId
      left outer join (
            select ProductId, WarehouseId, sum(QuantityInSaleUnit) Quantity
            from SerialNumberMovement
            group by WarehouseId, ProductId
            having sum(QuantityInSaleUnit) <> 0
      ) sn on p.Id = sn.ProductId and w.Id = sn.WarehouseId
where 
      p.DeletionDate is null
      and (s.Quantity is not null or sn.Quantity is not null)
	  and p.HasTraceability = 1
      and p.TraceabilityMode = 1
order by 
	p.Id
";

			return UnitOfWork.CurrentSession.CreateSQLQuery(includeQuery)
				.SetResultTransformer(Transformers.AliasToBean<SerialNumberStockDTO>())
				.List<SerialNumberStockDTO>();
		}
	}

	/// <summary>
	/// Writes are ignored and lookups find nothing. GetOrCreate returns Lot.Null rather than null,
	/// so callers receive an object instead of a null reference.
	/// </summary>
	public class NullLotRepository : ILotRepository
	{
		public void DeleteMovementsFrom(int sourceId, MovementType type)
		{ }

		public void Delete(Lot lot)
		{ }

		public void Add(Lot lot)
		{ }

		public Lot FindById(int id)
		{
			return null;
		}

		public Lot GetOrCreate(string lotNumber, Product product)
		{
			return Lot.Null;
		}
	}
}
