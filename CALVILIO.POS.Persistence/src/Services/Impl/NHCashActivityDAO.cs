/*
 * Deletes cash activity by business day, builds cost price calculators, and lists customers, all
 * through the current NHibernate session or an injected query provider. The calculator factory
 * reads the ids of warehouses that are not deleted and pairs each one with a price, giving a
 * dictionary from warehouse id to price. The calculator's ApplyTo then writes the mode and each
 * price onto a product. When a stored price changes, the calculator walks up to every product that
 * uses the changed one as an ingredient. Parents of origin RecipeAuto are recalculated, and this
 * repeats while each level keeps changing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Transform;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using ICostPriceCalculator = CALVILIO.POS.Domain.Warehouse.ICostPriceCalculator;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class NHCashActivityDAO : ICashActivityDAO
	{
		public void DeleteBefore(DateTime businessDay)
		{
			// Runs the named bulk statement with the business day as its only parameter and a
			// minimum timeout of 1800 seconds, and discards the affected row count.
			UnitOfWork.CurrentSession.GetNamedQuery("DeleteCashActivity").SetParameter("businessDay", businessDay).SetMinTimeout(1800).ExecuteUpdate();
		}
	}

	public class NHCostPriceCalculatorFactory : ICostPriceCalculatorFactory
	{
		private readonly IProductRepository productRepository;

		public NHCostPriceCalculatorFactory(IProductRepository productRepository)
		{
			this.productRepository = productRepository;
		}

		/// <summary>
		/// Raw SQL over the Warehouse table, keeping rows whose DeletionDate is null; every
		/// calculator made here covers exactly these ids. The method is virtual, so a subclass can
		/// replace the source of ids.
		/// </summary>
		protected virtual int[] GetAllWarehouseIds()
		{
			return UnitOfWork.CurrentSession.CreateSQLQuery("select Id from Warehouse where DeletionDate is null").List<int>().ToArray();
		}

		public ICostPriceCalculator CreateByWarehouse(IWithCostPrices product, params CostPriceByWarehouse[] prices)
		{
			// A null or empty prices array fails this precondition before any query runs.
			Check.Require(prices != null && prices.Any(), "Debe indicar los precios de coste por almacén");

			// For each live warehouse, the caller's price is used if there is one, otherwise the
			// product's current cost price. Prices for warehouses not in the list are dropped, and
			// SingleOrDefault throws if two prices share a warehouse. Example: live ids {1, 2, 3}
			// and prices for 1 and 5 give 1 from prices, 2 and 3 from the product, and 5 ignored.
			var costPricesByWarehouse = from warehouseId in GetAllWarehouseIds()
										select prices.SingleOrDefault(x => x.WarehouseId == warehouseId) ?? new CostPriceByWarehouse(warehouseId, product.GetCostPrice(warehouseId, Array.Empty<RemovedIngredient>(), false));

			return new CostPriceCalculator(productRepository, CostPriceMode.ByWarehouse, costPricesByWarehouse.ToDictionary(x => x.WarehouseId, x => x.CostPrice));
		}

		public ICostPriceCalculator CreateGlobal(decimal costPrice)
		{
			var allWarehouseIds = GetAllWarehouseIds();

			// Every live warehouse gets the same price; with no live warehouses the dictionary is
			// empty and ApplyTo only sets the mode.
			return new CostPriceCalculator(productRepository, CostPriceMode.Global, allWarehouseIds.ToDictionary(id => id, _ => costPrice));
		}

		/// <summary>
		/// Holds a fixed warehouse-to-price map and a mode, and writes both onto products. It
		/// recurses through the repository to keep recipe parents in step.
		/// </summary>
		private class CostPriceCalculator : ICostPriceCalculator
		{
			private readonly IDictionary<int, decimal> costPricesByWarehouse;
			private readonly CostPriceMode mode;
			private readonly IProductRepository productRepository;

			public CostPriceCalculator(IProductRepository productRepository, CostPriceMode mode, IDictionary<int, decimal> costPricesByWarehouse)
			{
				this.costPricesByWarehouse = costPricesByWarehouse;
				this.mode = mode;
				this.productRepository = productRepository;
			}

			public void ApplyTo(IWithCostPrices product)
			{
				product.CostPriceMode = mode;

				// Keys are copied to an array first, so the map is not enumerated while prices are
				// applied.
				costPricesByWarehouse.Keys.ToArray().Each(warehouseId =>
				{
					UpdateCostPrice(product, warehouseId, costPricesByWarehouse[warehouseId]);
				});
			}

			private void UpdateCostPrice(IWithCostPrices product, int warehouseId, decimal newCostPriceForNonRecipeProducts)
			{
				// RecipeAuto products ignore the supplied price and take the value from their own
				// GetCostPrice with the false flag. Every other origin takes the supplied price.
				// Both are passed through Round(5) before storing.
				var newCostPrice = (product.Origin == ProductOrigin.RecipeAuto ? product.GetCostPrice(warehouseId, Array.Empty<RemovedIngredient>(), false) : newCostPriceForNonRecipeProducts).Round(5);
				// The stored value, read with the true flag, must be captured before SetCostPrice
				// overwrites it, or no change would ever be seen.
				var changed = product.GetCostPrice(warehouseId, Array.Empty<RemovedIngredient>(), true) != newCostPrice;

				product.SetCostPrice(warehouseId, newCostPrice);

				// Propagation happens only on a real change, which is what ends the upward
				// recursion once a parent's price stays the same.
				if (changed)
					SpreadChangesAfterCostPriceHasBeenUpdated(warehouseId, product);
			}

			private void SpreadChangesAfterCostPriceHasBeenUpdated(int warehouseId, IWithCostPrices product)
			{
				// Each parent that is RecipeAuto is recalculated for the same warehouse. It is
				// passed 0m because UpdateCostPrice ignores the supplied price for that origin,
				// and a changed parent triggers its own parents in turn.
				foreach (var parentOfChangedProduct in productRepository.FindParentsByIngredient(product.Id))
				{
					// Any parent returned that is not a recipe fails this check and stops the
					// walk.
					Check.Ensure(parentOfChangedProduct.Origin.IsRecipe(), "Se supone que debería haber encontrado sólo productos con escandallo");

					if (parentOfChangedProduct.Origin == ProductOrigin.RecipeAuto)
						UpdateCostPrice(parentOfChangedProduct, warehouseId, 0m);
				}
			}
		}
	}
	public class NHCustomerDAO : ICustomerDAO
	{
		private readonly IQueryProvider queryProvider;

		public NHCustomerDAO(IQueryProvider queryProvider)
		{
			this.queryProvider = queryProvider;
		}

		public IEnumerable<CustomerInListDTO> FindAll()
		{
			return queryProvider.GetNamedQuery("FindAllCustomers").SetResultTransformer(new CustomerInListTransformer()).List<CustomerInListDTO>();
		}

		private class CustomerInListTransformer : IResultTransformer
		{
			/// <summary>
			/// Transform a selected values dictionary into a CustomerInListDTO
			/// </summary>
			/// <param name="tuple">selected values</param>
			/// <param name="aliases">column names</param>
			/// <returns>CustomerInListDTO</returns>
			public object TransformTuple(object[] tuple, string[] aliases)
			{
				// Builds a map from alias to value. A repeated alias makes Add throw, and a column
				// the query lacks makes the lookup below throw.
				var columnValuesByName = new Dictionary<string, object>();

				for (var i = 0; i < tuple.Length; i++)
					columnValuesByName.Add(aliases[i], tuple[i]);

				// Convert.ToInt32 turns a null ParentCustomerId into 0, and Convert.ToBoolean
				// turns a null flag into false. When ValidForAllPosGroups is true, both summaries
				// are replaced by localized text and the stored summaries are not read.
				return new CustomerInListDTO
					{
						Id = Convert.ToInt32(columnValuesByName["Id"]),
						FiscalName = Convert.ToString(columnValuesByName["FiscalName"]),
						BusinessName = Convert.ToString(columnValuesByName["BusinessName"]),
						CountryCode = Convert.ToString(columnValuesByName["CountryCode"]),
						Cif = Convert.ToString(columnValuesByName["Cif"]),
						Type = Convert.ToString(columnValuesByName["Type"]),
						AccountCode = Convert.ToString(columnValuesByName["AccountCode"]),
						ContactPerson = Convert.ToString(columnValuesByName["ContactPerson"]),
						ParentCustomerId = Convert.ToInt32(columnValuesByName["ParentCustomerId"]),
						ParentCustomer = Convert.ToString(columnValuesByName["ParentCustomer"]),
						Telephone = Convert.ToString(columnValuesByName["Telephone"]),
						CardNumber = Convert.ToString(columnValuesByName["CardNumber"]),
						Address =
							new AddressDTO
							{
								Street = Convert.ToString(columnValuesByName["Street"]),
								City = Convert.ToString(columnValuesByName["City"]),
								Region = Convert.ToString(columnValuesByName["Region"]),
								ZipCode = Convert.ToString(columnValuesByName["ZipCode"])
							},
						Email = Convert.ToString(columnValuesByName["Email"]),
						SendMailing = Convert.ToBoolean(columnValuesByName["SendMailing"]),
						GroupsSummary = Convert.ToBoolean(columnValuesByName["ValidForAllPosGroups"]) ? Localize.Text(Msg.MSG_ALL_POS_GROUPS) : Convert.ToString(columnValuesByName["GroupsSummary"]),
						WorkplacesSummary = Convert.ToBoolean(columnValuesByName["ValidForAllPosGroups"]) ? Localize.Text(Msg.MSG_ALL_WORKPLACES) : Convert.ToString(columnValuesByName["WorkplacesSummary"])
					};
			}

			/// <summary>
			/// Already implemented by NHibernate
			/// </summary>
			/// <param name="collection">A NHibernate List of CustomerInListDTO</param>
			/// <returns>the same List</returns>
			public IList TransformList(IList collection)
			{
				// All mapping is done per row in TransformTuple, so the list passes through
				// unchanged.
				return collection;
			}
		}
	}
}
