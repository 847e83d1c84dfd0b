/*
 * Links a product to one supplier it is regularly bought from. It holds a priority (500 unless
 * given), the supplier's references per unit and a list of purchase conditions. The Set methods
 * replace references and conditions as a whole, and the Get methods read them. Condition lookup
 * first drops conditions whose date range does not contain the requested date. It then prefers a
 * warehouse-specific condition for the unit over a general one with no warehouse, and later
 * entries in the list win ties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Warehouse
{
	/// <summary>
	/// Representa un proveedor regular de un producto, junto con los datos necesarios para el suministro.
	/// Incluye su referencia y sus condiciones de suministro (precios, cantidades mínimas, etc.)
	/// </summary>
	public class RegularSupplier : Entity<RegularSupplier>
	{
		public const int DEFAULT_PRIORITY = 500;

		private readonly Product product;
		private readonly Supplier supplier;
		/// <summary>
		/// Kept in a HashSet, so references that are equal by their own equality are stored only
		/// once.
		/// </summary>
		private readonly ISet<SupplierReference> references;
		private readonly IList<PurchaseCondition> purchaseConditions;
		private int priority;

		/// <summary>
		/// Creates the empty collections. The parameterised constructor chains here, so the Set
		/// methods always find the collections in place.
		/// </summary>
		public RegularSupplier()
		{
			references = new HashSet<SupplierReference>();
			purchaseConditions = new List<PurchaseCondition>();
		}

		public RegularSupplier(Product product, Supplier supplier, int priority = DEFAULT_PRIORITY) : this()
		{
			Check.Require((product != null), "Product != null");
			Check.Require(supplier != null, "El proveedor no puede ser nulo");
			
			this.product = product;
			this.supplier = supplier;
			this.priority = priority;
		}

		public virtual Product Product
		{
			get { return product; }
		}

		public virtual Supplier Supplier
		{
			get { return supplier; }
		}

		public virtual int Priority
		{
			get { return priority; }
			set { priority = value; }
		}

		/// <summary>
		/// Returns the field itself, so later Set calls are visible through a result obtained
		/// earlier.
		/// </summary>
		public virtual IEnumerable<SupplierReference> GetReferences()
		{
			return references;
		}

		public virtual IEnumerable<PurchaseCondition> GetPurchaseConditions()
		{
			return purchaseConditions;
		}

		public virtual void SetSupplierReferences(SupplierReference[] references)
		{
			// Clears before adding, so the call replaces every existing reference, and an empty
			// array leaves none.
			this.references.Clear();
			references.Each(x => this.references.Add(x));
		}

		public virtual void SetPurchaseConditions(PurchaseCondition[] conditions)
		{
			// Replaces the whole list while keeping the array's order. That order matters to
			// GetPurchaseCondition, where later entries take precedence.
			purchaseConditions.Clear();
			conditions.Each(x => purchaseConditions.Add(x));
		}

		public virtual bool HasAnyPurchaseCondition()
		{
			return purchaseConditions.Any();
		}

		/// <summary>
		/// Obtiene la condición de compra aplicable a un determinado almacén en
		/// una fecha concreta. Si hay alguna específica, la usa. En caso contrario
		/// coge la general.
		/// </summary>
		public virtual PurchaseCondition GetPurchaseCondition(int warehouseId, int unitId, DateTime date)
		{
			// Reverse puts the most recently added conditions first. When two valid conditions
			// match the same unit and warehouse, the later one in the list is returned.
			PurchaseCondition[] validConditions = purchaseConditions.Where(x => !IsExpired(x, date)).Reverse().ToArray();

			PurchaseCondition specific = validConditions
				.FirstOrDefault(x => x.Unit.Id == unitId && x.Warehouse != null && x.Warehouse.Id == warehouseId);

			// A specific match wins even when a general condition for the same unit also applies.
			// When neither exists, the method returns null.
			if (specific != null)
			{
				return specific;
			}

			// Coge la general
			return validConditions
				.FirstOrDefault(x => x.Unit.Id == unitId && x.Warehouse == null);
		}

		public virtual IEnumerable<PurchaseCondition> GetPurchaseConditions(int warehouseId, DateTime date)
		{
			// Unlike the single lookup, this ignores the unit and returns both general and
			// warehouse-specific conditions, in list order.
			return
				purchaseConditions
					.Where(x => !IsExpired(x, date) && (x.Warehouse == null || x.Warehouse.Id == warehouseId))
					.ToArray();
		}

		private bool IsExpired(PurchaseCondition condition, DateTime date)
		{
			// Both ends are inclusive: a condition running from the 1st to the 31st still applies
			// on the 31st.
			return date < condition.FromDate || date > condition.ToDate;
		}

		public override string ToString()
		{
			return string.Format("Proveedor Habitual/{0}: {1} - {2}", Id, supplier.FiscalName, product.Name);
		}

		public virtual SupplierReference GetReference(int unitId)
		{
			// SingleOrDefault returns null when no reference has that unit and throws when more
			// than one does.
			return references.SingleOrDefault(x => x.Unit.Id == unitId);
		}
	}
}
