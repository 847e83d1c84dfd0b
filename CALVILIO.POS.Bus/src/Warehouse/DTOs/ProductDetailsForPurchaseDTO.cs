/*
 * Describes a product for purchasing: VAT id and rate, surcharge rate, family, purchase unit, PLU,
 * lot control and size/color flags. It also holds several lists that arrive as comma-separated
 * summaries. The full constructor keeps each summary and parses three of them, through
 * SummaryToStrings or SummaryToInts, into Barcodes, RegularSupplierIds and CategoryIds. Equality
 * compares these arrays element by element through ArraysEqual. GetHashCode mixes ArrayHash of
 * each array with the scalar members, using the multiply-by-397 and XOR pattern.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductDetailsForPurchaseDTO
	{
		#region Constructor

		/// <summary>
		/// The arrays start as Array.Empty, a shared zero-length instance, so enumerating a default
		/// instance needs no null check.
		/// </summary>
		public ProductDetailsForPurchaseDTO()
		{
			Id = 0;
			Name = "";
			VatId = 0;
			VatRate = 0;
			FamilyName = "";
			PurchaseUnit = new UnitOfMeasurementDTO();
			Barcodes = Array.Empty<string>();
			SurchargeRate = 0;
			RegularSupplierIds = Array.Empty<int>();
			CategoryIds = Array.Empty<int>();
			RegularSupplierIdsSummary = "";
			BarcodeSummary = "";
			PLU = "";
			HasLotControl = false;
			ProviderReferenceSummary = "";
			CategoryIdsSummary = "";
			CategorySummary = "";
			IsSoldBySizeAndColor = false;
		}
		/// <summary>
		/// Only the barcode, regular supplier and category id summaries are parsed into arrays.
		/// ProviderReferenceSummary and CategorySummary are kept only as strings.
		/// </summary>
		public ProductDetailsForPurchaseDTO(
			int id, 
			string name, 
			int vatId,
			decimal vatRate,
			decimal surchargeRate,
			string familyName,
			bool hasLotControl,
			bool isSoldBySizeAndColor,
			string barcodeSummary,
			string regularSupplierIdsSummary,
			string providerReferenceSummary,
			string categoryIdsSummary,
			int purchaseUnitId,
			string purchaseUnitName,
			decimal purchaseUnitToBaseFactor,
			bool purchaseUnitIsBase,
			string plu,
			string categorySummary)
		{
			Id = id;
			Name = name;
			VatId = vatId;
			VatRate = vatRate;
			SurchargeRate = surchargeRate;
			FamilyName = familyName;

			// The purchase unit arrives as four flat arguments and is assembled into its own
			// UnitOfMeasurementDTO.
			PurchaseUnit = new UnitOfMeasurementDTO
			{
				Id = purchaseUnitId,
				Name = purchaseUnitName,
				UnitToBaseFactor = purchaseUnitToBaseFactor,
				IsBase = purchaseUnitIsBase
			};
			
			BarcodeSummary = barcodeSummary;
			Barcodes = SummaryToStrings(barcodeSummary);
			RegularSupplierIdsSummary = regularSupplierIdsSummary;
			// A summary such as "3,7,12" gives RegularSupplierIds [3, 7, 12]. A null or empty
			// summary gives an empty array.
			RegularSupplierIds = SummaryToInts(regularSupplierIdsSummary);
			CategoryIdsSummary = categoryIdsSummary;
			CategoryIds = SummaryToInts(categoryIdsSummary);
			ProviderReferenceSummary = providerReferenceSummary;

			PLU = plu;
			HasLotControl = hasLotControl;
			CategorySummary = categorySummary;
			IsSoldBySizeAndColor = isSoldBySizeAndColor;
		}

		/// <summary>
		/// Returns an empty array for a null or empty summary; otherwise it splits on commas, drops
		/// empty pieces and trims the rest, so "A, B" gives [A, B]. A piece of only spaces is not
		/// empty before trimming, so it comes out as an empty string.
		/// </summary>
		private static string[] SummaryToStrings(string summary)
		{
			if (!string.IsNullOrEmpty(summary))
			{
				return summary
					.Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries)
					.Select(x => x.Trim())
					.ToArray();
			}
			return Array.Empty<string>();
		}
		/// <summary>
		/// A null or empty summary gives an empty array. The pieces are not trimmed, but int.Parse
		/// with its default style allows leading and trailing white space, so "1, 2" gives [1, 2].
		/// A non-numeric piece, including one of only spaces, throws FormatException, and a number
		/// outside the int range throws OverflowException. Either exception propagates out of the
		/// constructor.
		/// </summary>
		private static int[] SummaryToInts(string summary)
		{
			if (!string.IsNullOrEmpty(summary))
			{
				return summary
					.Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries)
					.Select(int.Parse)
					.ToArray();
			}
			return Array.Empty<int>();
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public int VatId { get; set; }
		public decimal VatRate { get; set; }
		public string FamilyName { get; set; }
		public UnitOfMeasurementDTO PurchaseUnit { get; set; }
		public string[] Barcodes { get; set; }
		public decimal SurchargeRate { get; set; }
		public int[] RegularSupplierIds { get; set; }
		public string RegularSupplierIdsSummary { get; set; }
		public string BarcodeSummary { get; set; }
		public string PLU { get; set; }
		public bool HasLotControl { get; set; }
		public string ProviderReferenceSummary { get; set; }
		public string CategoryIdsSummary { get; set; }
		public int[] CategoryIds { get; set; }
		public string CategorySummary { get; set; }
		public bool IsSoldBySizeAndColor { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// The string == operator compares ordinally and accepts nulls. PurchaseUnit goes through
		/// the static object.Equals: two nulls are equal, a single null is not, and otherwise
		/// PurchaseUnit's own Equals decides. The three arrays are compared by content through
		/// ArraysEqual, not by reference.
		/// </summary>
		protected bool Equals(ProductDetailsForPurchaseDTO other)
		{
			return 
				Id == other.Id && 
				Name == other.Name && 
				VatId == other.VatId && 
				VatRate == other.VatRate && 
				FamilyName == other.FamilyName && 
				Equals(PurchaseUnit, other.PurchaseUnit) && 
				ArraysEqual(Barcodes, other.Barcodes) && 
				SurchargeRate == other.SurchargeRate && 
				ArraysEqual(RegularSupplierIds, other.RegularSupplierIds) && 
				RegularSupplierIdsSummary == other.RegularSupplierIdsSummary && 
				BarcodeSummary == other.BarcodeSummary && 
				PLU == other.PLU && 
				HasLotControl == other.HasLotControl && 
				ProviderReferenceSummary == other.ProviderReferenceSummary && 
				CategoryIdsSummary == other.CategoryIdsSummary && 
				ArraysEqual(CategoryIds, other.CategoryIds) && 
				CategorySummary == other.CategorySummary;
		}
		/// <summary>
		/// The same reference, including two nulls, counts as equal, and a single null does not.
		/// Otherwise SequenceEqual compares the elements in order with default equality, so [1, 2]
		/// and [2, 1] differ.
		/// </summary>
		private static bool ArraysEqual<T>(T[] a, T[] b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (a == null || b == null) return false;
			return a.SequenceEqual(b);
		}
		/// <summary>
		/// Folds the elements into one hash with the same 397 multiply and XOR pattern, where a
		/// null element adds 0. For example, [1, 2] gives (0 * 397) ^ 1 = 1, then (1 * 397) ^ 2 =
		/// 399. Both a null and an empty array give 0. That matches the hash contract, because
		/// unequal values may share a hash.
		/// </summary>
		private static int ArrayHash<T>(T[] a)
		{
			if (a == null) return 0;
			return a.Aggregate(0, (h, x) => unchecked((h * 397) ^ (x != null ? x.GetHashCode() : 0)));
		}
		/// <summary>
		/// The exact GetType comparison keeps instances of derived types from equalling a base
		/// instance.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;

			return Equals((ProductDetailsForPurchaseDTO)obj);
		}
		/// <summary>
		/// Members are mixed in a fixed order, and unchecked lets the multiplications wrap on
		/// overflow instead of throwing. The arrays contribute through ArrayHash, so two instances
		/// whose arrays hold the same elements hash alike even when the array references differ.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = Id;
				hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ VatId;
				hashCode = (hashCode * 397) ^ VatRate.GetHashCode();
				hashCode = (hashCode * 397) ^ (FamilyName != null ? FamilyName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (PurchaseUnit != null ? PurchaseUnit.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ ArrayHash(Barcodes);
				hashCode = (hashCode * 397) ^ SurchargeRate.GetHashCode();
				hashCode = (hashCode * 397) ^ ArrayHash(RegularSupplierIds);
				hashCode = (hashCode * 397) ^ (RegularSupplierIdsSummary != null ? RegularSupplierIdsSummary.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (BarcodeSummary != null ? BarcodeSummary.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (PLU != null ? PLU.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ HasLotControl.GetHashCode();
				hashCode = (hashCode * 397) ^ (ProviderReferenceSummary != null ? ProviderReferenceSummary.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (CategoryIdsSummary != null ? CategoryIdsSummary.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ ArrayHash(CategoryIds);
				hashCode = (hashCode * 397) ^ (CategorySummary != null ? CategorySummary.GetHashCode() : 0);
				return hashCode;
			}
		}

		#endregion
	}
}
