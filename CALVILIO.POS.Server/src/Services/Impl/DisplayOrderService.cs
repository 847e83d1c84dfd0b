/*
 * Orders product groups, products and sale formats by display priorities the DAO stores per POS
 * group, family or category, and saves new orders by turning a list's positions into priorities.
 * Sorting runs through a private comparer that looks each entity up by a common type name and its
 * id. Entities with no stored priority go after all listed ones. Ties are broken first by id, then
 * by a fixed type order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class DisplayOrderService : IDisplayOrderService
	{
		private readonly IDisplayOrderDAO displayOrderDAO;

		public DisplayOrderService(IDisplayOrderDAO displayOrderDAO)
		{
			this.displayOrderDAO = displayOrderDAO;
		}

		public IEnumerable<IProductGroup> SortProductGroups(int posGroupId, IEnumerable<IProductGroup> groups) =>
			Sort(groups.Cast<IProductGroup>().ToArray(), displayOrderDAO.GetProductGroupsItems(posGroupId));

		public IEnumerable<T> SortCategoryProducts<T>(int categoryId, IEnumerable<T> products) where T : class, IWithIdentity =>
			Sort(products.ToArray(), displayOrderDAO.GetCategoryItems(categoryId));

		public IEnumerable<T> SortFamilyProducts<T>(int familyId, IEnumerable<T> products) where T : class, IWithIdentity =>
			Sort(products.ToArray(), displayOrderDAO.GetFamilyItems(familyId));

		/// <summary>
		/// The products are sorted first. Each sorted product is then expanded back into the sale
		/// formats whose Product is that product (compared with ==), so the sale formats follow
		/// their product's position.
		/// </summary>
		public IEnumerable<SaleFormat> SortCategorySaleFormats(int categoryId, IEnumerable<SaleFormat> saleFormats) =>
			SortCategoryProducts(categoryId, saleFormats.Select(x => x.Product)).SelectMany(x => saleFormats.Where(sf => sf.Product == x));

		public IEnumerable<SaleFormat> SortFamilySaleFormats(int familyId, IEnumerable<SaleFormat> saleFormats) =>
			SortFamilyProducts(familyId, saleFormats.Select(x => x.Product)).SelectMany(x => saleFormats.Where(sf => sf.Product == x));

		public IEnumerable<PricedProduct> SortProductGroupProducts(ProductGroupType type, int productGroupId, IEnumerable<PricedProduct> products)
		{
			switch (type)
			{
				case ProductGroupType.Family:
					return Sort(products.ToArray(), displayOrderDAO.GetFamilyItems(productGroupId));

				case ProductGroupType.Category:
					return Sort(products.ToArray(), displayOrderDAO.GetCategoryItems(productGroupId));

				// Only families and categories have stored item orders, so any other group type is
				// rejected here.
				default:
					throw new ArgumentException("El tipo {0} no se puede convertir a IProductGroup".FormatWith(type));
			}
		}

		public void SetProductsOf(IProductGroup group, IEnumerable<ISortableDTO> products)
		{
			// This is a precondition: a group that is neither a Family nor a Category fails here,
			// before anything is saved.
			Check.Require(group is Family || group is Category, "De momento sólo se tratar con familias o categorías");

			IList<DisplayOrderDTO> indices = BuildIndexes(products);

			if (group is Family) displayOrderDAO.SetFamilyItems(group.Id, indices);

			if (group is Category) displayOrderDAO.SetCategoryItems(group.Id, indices);
		}

		public void SetProductGroups(int posGroupId, IEnumerable<ISortableDTO> productGroups)
		{
			var indices = BuildIndexes(productGroups);

			displayOrderDAO.SetProductGroupsItems(posGroupId, indices);
		}

		/// <summary>
		/// OrderBy is a stable sort, so entities the comparer treats as equal keep their input
		/// order. The result is a new list.
		/// </summary>
		public virtual IList<T> Sort<T>(IEnumerable<T> entities, IEnumerable<DisplayOrderDTO> indices) where T : class, IWithIdentity =>
			entities.OrderBy(x => x, new Comparer<T>(indices)).ToList();

		/// <summary>
		/// The checks run in this order, so a type that passes an earlier test gets that name even
		/// if it would also pass a later one. A type that matches none of them throws, and because
		/// this is called from Compare, that makes the whole sort fail.
		/// </summary>
		private static string GetCommonTypeName(Type type)
		{
			if (CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<Family>(type) || CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<SubFamilyAsPricedProduct>(type)) return "Family";
			if (CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<Category>(type) || CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<SubCategoryAsPricedProduct>(type)) return "Category";
			if (CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<ProductForDirectSale>(type)) return "ProductForDirectSale";
			if (CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<ProductBase>(type) || CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<PricedProduct>(type)) return "Product";
			throw new ArgumentException($"El tipo {type.Name} no se puede estandarizar");
		}

		/// <summary>
		/// Each DTO's position in the list is stored as its priority, under its type name.
		/// </summary>
		public virtual IList<DisplayOrderDTO> BuildIndexes<T>(IEnumerable<T> entities) where T : ISortableDTO =>
			entities.Select((x, i) => new DisplayOrderDTO(x.TypeName, x.Id, i)).ToList();

		private class Comparer<T> : IComparer<T> where T : IWithIdentity
		{
			/// <summary>
			/// Holds priorities keyed by type name and id. ToDictionary throws if the same type and
			/// id pair appears twice in the indices.
			/// </summary>
			private readonly IDictionary<CacheKey, int> priorityCache;
			private readonly List<string> commonTypeOrder = new List<string> { "Family", "Category", "ProductForDirectSale", "Product" };

			public Comparer(IEnumerable<DisplayOrderDTO> indices)
			{
				// The lookups in Compare use GetCommonTypeName, so a stored EntityTypeName must be
				// one of the four common names for its priority to be found.
				priorityCache = indices.ToDictionary(x => new CacheKey(x.EntityTypeName, x.EntityId), x => x.Priority);
			}

			public int Compare(T x, T y)
			{
				// With no stored priorities at all, every pair compares equal and the stable
				// OrderBy keeps the input order. GetCommonTypeName is then never called.
				if (priorityCache.Keys.Any() == false) return 0;

				string xTypeName = GetCommonTypeName(x.GetType());
				string yTypeName = GetCommonTypeName(y.GetType());

				// A missing priority becomes int.MaxValue, which puts the entity after every
				// listed one. Example: Product 7 at 0, Product 3 at 1 and an unlisted Product 5
				// sort as 7, 3, 5.
				if (!priorityCache.TryGetValue(new CacheKey(xTypeName, x.Id), out int xPriority)) xPriority = int.MaxValue;

				if (!priorityCache.TryGetValue(new CacheKey(yTypeName, y.Id), out int yPriority)) yPriority = int.MaxValue;

				int dif = xPriority.CompareTo(yPriority);

				// When both priorities are equal, including when both are unlisted, the lower id
				// comes first.
				if (dif != 0) return dif;

				// Si no hay diferencia en la prioridad, ordenamos por id
				dif = x.Id.CompareTo(y.Id);

				// If the ids are also equal, the type order decides, for example Family 4 before
				// Product 4.
				if (dif != 0) return dif;

				// Ante un mismo Id (de distinto tipo), ordenamos según el order type: Familia, Categoria, PrductoDirectVenta, Producto
				return commonTypeOrder.IndexOf(xTypeName).CompareTo(commonTypeOrder.IndexOf(yTypeName));
			}

			/// <summary>
			/// Value key that makes dictionary lookups match on type name and id instead of on
			/// instance identity.
			/// </summary>
			private struct CacheKey
			{
				private readonly string type;
				private readonly int id;

				public CacheKey(string type, int id)
				{
					this.type = type;
					this.id = id;
				}

				public bool Equals(CacheKey other) => string.Equals(type, other.type) && id == other.id;

				public override bool Equals(object obj)
				{
					if (obj is null) return false;

					return obj is CacheKey key && Equals(key);
				}

				public override int GetHashCode() => (type.GetHashCode() * 397) ^ id;
			}
		}
	}
}
