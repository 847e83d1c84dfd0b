using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	/// <summary>
	/// The quantity left of each product of restricted availability is a row of ProductAvailability.
	/// Such a product without a row, or with nothing left, is unavailable (as the priced-product
	/// queries read it). Day close drops the quantities of the products set to reset them.
	/// </summary>
	public class NHProductAvailabilityService : IProductAvailabilityService
	{
		private const string SELECT_RESTRICTED_PRODUCTS = @"
select pr.Id, pr.Name, pa.Quantity
from Product pr left outer join ProductAvailability pa on pa.ProductId = pr.Id
where pr.DeletionDate is null and pr.HasRestrictedAvailability = 1";

		public void Consume(int saleFormatId, decimal quantity)
		{
			UnitOfWork.CurrentSession.CreateSQLQuery(
					"update ProductAvailability set Quantity = Quantity - :quantity where ProductId = (select sf.ProductId from SaleFormat sf where sf.Id = :saleFormatId)")
				.SetParameter("quantity", quantity)
				.SetParameter("saleFormatId", saleFormatId)
				.ExecuteUpdate();
		}

		public void ModifyLimit(int productId, decimal delta)
		{
			// A product with no limit yet starts from zero.
			var updated = UnitOfWork.CurrentSession.CreateSQLQuery("update ProductAvailability set Quantity = Quantity + :delta where ProductId = :productId")
				.SetParameter("delta", delta)
				.SetParameter("productId", productId)
				.ExecuteUpdate();
			if (updated == 0)
			{
				UnitOfWork.CurrentSession.CreateSQLQuery("insert into ProductAvailability(ProductId, Quantity) values(:productId, :delta)")
					.SetParameter("productId", productId)
					.SetParameter("delta", delta)
					.ExecuteUpdate();
			}
		}

		public void RemoveLimit(int productId)
		{
			UnitOfWork.CurrentSession.CreateSQLQuery("delete from ProductAvailability where ProductId = :productId")
				.SetParameter("productId", productId)
				.ExecuteUpdate();
		}

		public void ClearLimits()
		{
			UnitOfWork.CurrentSession.CreateSQLQuery(
					"delete from ProductAvailability where ProductId in (select pr.Id from Product pr where pr.ResetAvailabilityQuantity = 1)")
				.ExecuteUpdate();
		}

		/// <summary>
		/// The products of families valid for the terminal's group (and those of no family).
		/// </summary>
		public IEnumerable<ProductAvailability> GetAllAvailableByPos(int posId)
		{
			return List(SELECT_RESTRICTED_PRODUCTS + @"
	and (pr.FamilyId is null or exists (select 1 from Family f where f.Id = pr.FamilyId and (f.ValidForAllPosGroups = 1
		or exists (select 1 from FamilyPosGroups fpg inner join Pos p on p.GroupId = fpg.PosGroupId where fpg.FamilyId = f.Id and p.Id = :posId))))",
				"posId", posId);
		}

		/// <summary>
		/// The products of the preparation types that the display shows.
		/// </summary>
		public IEnumerable<ProductAvailability> GetAllAvailableByKitchenDisplay(int kitchenDisplayId)
		{
			return List(SELECT_RESTRICTED_PRODUCTS + @"
	and pr.PreparationTypeId in (select kdpt.PreparationTypeId from KitchenDisplayPreparationType kdpt where kdpt.KitchenDisplayId = :kitchenDisplayId)",
				"kitchenDisplayId", kitchenDisplayId);
		}

		public IEnumerable<ProductAvailability> GetAllUnavailable()
		{
			return List(SELECT_RESTRICTED_PRODUCTS + " and (pa.Quantity is null or pa.Quantity <= 0)", null, 0);
		}

		private static IEnumerable<ProductAvailability> List(string sql, string parameterName, int parameterValue)
		{
			var query = UnitOfWork.CurrentSession.CreateSQLQuery(sql + " order by pr.Name");
			if (parameterName != null)
				query.SetParameter(parameterName, parameterValue);
			return query.List<object[]>()
				.Select(row => new ProductAvailability(Convert.ToInt32(row[0]), (string)row[1], row[2] == null ? (decimal?)null : Convert.ToDecimal(row[2])))
				.ToArray();
		}
	}
}
