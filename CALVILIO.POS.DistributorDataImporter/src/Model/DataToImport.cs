/*
 * Collects everything loaded from the spreadsheet: row objects of every kind in one list, and
 * error messages keyed by table name. Loaders feed it through Add, and callers check HasErrors
 * before pulling typed rows with the Get methods, which filter the shared list by type and return
 * arrays. Derived lookups such as families, categories, allergens and tags are built from the
 * product rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class DataToImport
	{
		/// <summary>
		/// Rows from every sheet share this list; the type of each element decides which getter
		/// returns it.
		/// </summary>
		readonly List<object> data;
		readonly Dictionary<string, List<string>> errorsByTable;

		public DataToImport()
		{
			this.data = new List<object>();
			this.errorsByTable = new Dictionary<string, List<string>>();
		}

		/// <summary>
		/// A table registered with no errors does not count; only a non-empty error list does.
		/// </summary>
		public bool HasErrors => errorsByTable.SelectMany(x => x.Value).Any();

		/// <summary>
		/// Añade los datos y errores de un resultado a la tabla indicada
		/// </summary>
		public void Add(string tableName, LoadResult result)
		{
			data.AddRange(result.Data);
			// Adding the same table twice appends to its existing error list instead of replacing
			// it.
			errorsByTable[tableName] = errorsByTable.ContainsKey(tableName) ? errorsByTable[tableName] : new List<string>();
			errorsByTable[tableName].AddRange(result.Errors);
		}

		/// <summary>
		/// Returns the live dictionary, so changes made by a caller also alter HasErrors.
		/// </summary>
		public IDictionary<string, List<string>> GetErrorsByTable() => errorsByTable;

		public IEnumerable<string> GetAllErrors() => errorsByTable.SelectMany(x => x.Value);

		/// <summary>
		/// ToArray takes a snapshot, so later Add calls do not show up in a sequence already
		/// returned.
		/// </summary>
		public IEnumerable<ProductRow> GetProducts() => data.OfType<ProductRow>().ToArray();

		public IEnumerable<CostPriceByWarehouseRow> GetCostPriceByWarehouse() => data.OfType<CostPriceByWarehouseRow>().ToArray();

		/// <summary>
		/// Blank names are dropped and duplicates are merged ignoring case under the current
		/// culture, keeping the first spelling: "Bebidas", "bebidas" and "" give "Bebidas".
		/// </summary>
		public IEnumerable<string> GetFamilies() => GetProducts()
			.Select(x => x.FamilyName)
			.Where(x => !string.IsNullOrEmpty(x))
			.Distinct(StringComparer.CurrentCultureIgnoreCase)
			.ToArray();

		public IEnumerable<string> GetCategories() => GetProducts()
			.SelectMany(x => x.Categories)
			.Where(x => !string.IsNullOrEmpty(x))
			.Distinct(StringComparer.CurrentCultureIgnoreCase)
			.ToArray();

		public IEnumerable<string> GetAllergens() => GetProducts()
			.SelectMany(x => x.Allergens)
			.Where(x => !string.IsNullOrEmpty(x))
			.Distinct(StringComparer.CurrentCultureIgnoreCase)
			.ToArray();

		public IEnumerable<string> GetProductTags() => GetProducts()
			.SelectMany(x => x.Tags)
			.Where(x => !string.IsNullOrEmpty(x))
			.Distinct(StringComparer.CurrentCultureIgnoreCase)
			.ToArray();

		/// <summary>
		/// Price list names come only from the first product row's Prices; with no products the
		/// result is empty.
		/// </summary>
		public IEnumerable<string> GetPriceLists()
		{
			var productsRows = GetProducts();

			if (!productsRows.Any())
				return Enumerable.Empty<string>();

			return productsRows
				.First()
				.Prices.Select(x => x.PriceListName)
				.ToArray();
		}

		public IEnumerable<string> GetCustomerTypes() => GetCustomers()
			.Select(x => x.CustomerType)
			.Where(x => !string.IsNullOrEmpty(x))
			.Distinct(StringComparer.CurrentCultureIgnoreCase)
			.ToArray();

		public IEnumerable<CustomerRow> GetCustomers() => data.OfType<CustomerRow>().ToArray();

		public IEnumerable<CustomerSpecialPriceRow> GetCustomerSpecialPrices() => data.OfType<CustomerSpecialPriceRow>().ToArray();

		public IEnumerable<BarcodeBySizeAndColorRow> GetBarcodesBySizeAndColor() => data.OfType<BarcodeBySizeAndColorRow>().ToArray();

		public IEnumerable<SizeRow> GetSizes() => data.OfType<SizeRow>().ToArray();

		public IEnumerable<ColorRow> GetColors() => data.OfType<ColorRow>().ToArray();

		public IEnumerable<SystemOfMeasurementRow> GetSystemsOfMeasurement() => data.OfType<SystemOfMeasurementRow>().ToArray();

		public IEnumerable<PaymentMethodRow> GetPaymentMethods() => data.OfType<PaymentMethodRow>().ToArray();

		public IEnumerable<RecipeRow> GetRecipes() => data.OfType<RecipeRow>().ToArray();

		public IEnumerable<UserRow> GetUsers() => data.OfType<UserRow>().ToArray();

		public IEnumerable<PredefinedNotesRow> GetPredefinedNotes() => data.OfType<PredefinedNotesRow>().ToArray();

		public IEnumerable<SaleCenterRow> GetSaleCenters() => data.OfType<SaleCenterRow>().ToArray();

		public IEnumerable<SupplierRow> GetSuppliers() => data.OfType<SupplierRow>().ToArray();

		public IEnumerable<RegularSupplierRow> GetRegularSuppliers() => data.OfType<RegularSupplierRow>().ToArray();

		public IEnumerable<SupplierReferenceRow> GetSupplierReferencesRows() => data.OfType<SupplierReferenceRow>().ToArray();

		public IEnumerable<PurchaseConditionRow> GetPurchaseConditionRows() => data.OfType<PurchaseConditionRow>().ToArray();

		public IEnumerable<DigitalMenuProductExtraInfoRow> GetDigitalMenuProductExtraInfo() => data.OfType<DigitalMenuProductExtraInfoRow>().ToArray();

		public IEnumerable<DigitalMenuCategoryExtraInfoRow> GetDigitalMeniCategortExtraInfo() => data.OfType<DigitalMenuCategoryExtraInfoRow>().ToArray();
	}
}
