/*
 * Collects what a product label printout needs. The constructor checks and stores the required
 * name, prices, barcode, five text lines, shelf info and allergens. Chained setters then add
 * optional alternative prices, lot details and size and color. Read-only properties expose all of
 * it, and the formatting methods derive the quantity text, the price per reference quantity and
 * single-line lot notes from the shelf info and main price.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Services
{
	public class LabelPrintData
	{
		private readonly string productName;
		private readonly string allergens;
		private readonly Prices prices;
		private readonly string barcode;
		private readonly ShelfPriceInfo shelfInfo;
		private readonly string line1;
		private readonly string line2;
		private readonly string line3;
		private readonly string line4;
		private readonly string line5;


		/// <summary>
		/// Optional fields filled by the Set methods. Until then the strings are empty, the dates
		/// are null and alternativePrices holds the placeholder built in the constructor.
		/// </summary>
		private string size;
		private string color;
		private Prices alternativePrices;
		private DateTime? expirationDate;
		private DateTime? packingDate;
		private string lotNumber;
		private string lotNotes;

		public LabelPrintData(string productName, Prices prices, string barcode, string[] labelLines, ShelfPriceInfo shelfInfo, Allergen[] allergens)
		{
			Check.Require(!string.IsNullOrEmpty(productName), "El nombre del producto no puede ser nulo o vacío.");
			Check.Require(prices != null, "Los precios no pueden ser nulos.");
			Check.Require(barcode != null, "El código de barras no puede ser nulo.");
			// labelLines itself is not checked, so a null array throws a NullReferenceException
			// here instead of failing a Check.
			Check.Require(labelLines.Length == 5, "El número de líneas de la etiqueta debe ser 5.");
			Check.Require(labelLines.All(x => x != null), "Ninguna línea de la etiqueta puede ser nula.");

			this.productName = productName;
			// Allergen names are joined once into a comma-separated string: allergens named A and
			// B give "A, B", and an empty array gives an empty string.
			this.allergens = string.Join(", ", allergens.Select(x => x.Name));
			this.barcode = barcode;
			this.shelfInfo = shelfInfo;
			this.prices = prices;
			lotNumber = string.Empty;
			lotNotes = string.Empty;
			alternativePrices = new Prices(null, null, 0M);

			line1 = labelLines[0];
			line2 = labelLines[1];
			line3 = labelLines[2];
			line4 = labelLines[3];
			line5 = labelLines[4];
			size = string.Empty;
			color = string.Empty;
		}

		/// <summary>
		/// Returns this so calls can be chained after construction. A null argument is stored as
		/// is, and the Alternative price properties would then throw when indexing it.
		/// </summary>
		public LabelPrintData SetAlternativePrice(Prices alternativePrices)
		{
			this.alternativePrices = alternativePrices;
			return this;
		}

		/// <summary>
		/// Replaces all four lot fields together. A null notes value would make
		/// GetFormattedLabelNotes throw on Replace.
		/// </summary>
		public LabelPrintData SetLot(string lotNumber, DateTime? packingDate, DateTime? expirationDate, string notes)
		{
			this.lotNumber = lotNumber;
			this.packingDate = packingDate;
			this.expirationDate = expirationDate;
			lotNotes = notes;
			return this;
		}

		public LabelPrintData SetSizeAndColor(string size, string color)
		{
			this.size = size;
			this.color = color;
			return this;
		}
		public string ProductName { get { return productName; } }
		public string Allergens { get { return allergens; } }
		public string Line1 { get { return line1; } }
		public string Line2 { get { return line2; } }
		public string Line3 { get { return line3; } }
		public string Line4 { get { return line4; } }
		public string Line5 { get { return line5; } }
		public string LotNotes { get { return lotNotes; } }
		public string Size { get { return size; } }
		public string Color { get { return color; } } 
		public decimal? MainPrice { get { return prices[SaleFormatRole.Main]; } }
		public decimal? AddinPrice { get { return prices[SaleFormatRole.Addin]; } }
		public decimal? MenuItemPrice { get { return prices[SaleFormatRole.MenuItem]; } }
		public decimal? AlternativeMainPrice { get { return alternativePrices[SaleFormatRole.Main]; } }
		public decimal? AlternativeAddinPrice { get { return alternativePrices[SaleFormatRole.Addin]; } }
		public decimal? AlternativeMenuItemPrice { get { return alternativePrices[SaleFormatRole.MenuItem]; } }
		public string Barcode { get { return barcode; } }
		public DateTime? ExpirationDate { get { return expirationDate; } }
		public DateTime? PackingDate { get { return packingDate; } }
		public string LotNumber { get { return lotNumber; } }
		public ShelfPriceInfo ShelfInfo { get { return shelfInfo; } }

		/// <summary>
		/// Prints the actual quantity with up to three decimals and no trailing zeros, in the
		/// current culture, followed by the units; 0.250 and "kg" give "0.25kg". It returns empty
		/// when there is no quantity.
		/// </summary>
		public string GetFormattedActualQuantity()
		{
			if (!ShelfInfo.ActualQuantity.HasValue)
			{
				return string.Empty;
			}
			return ShelfInfo.ActualQuantity.Value.ToString("0.###") + ShelfInfo.ReferenceUnits;
		}

		/// <summary>
		/// Scales the main price to the reference quantity as ReferenceQuantity × MainPrice /
		/// ActualQuantity. For example, a 0.25 pack at 3.00 with reference 1 gives 1 × 3.00 / 0.25
		/// = 12.00, shown after the quantity, units and wording. Any missing input or a zero actual
		/// quantity returns empty, which also keeps the decimal division from throwing.
		/// </summary>
		public string GetFormattedReferencePrice()
		{
			const int SingularQuantity = 1;
			const decimal defaultValueForQuantity = default;
			const string format = "{0:0.###}{1} {2} {3}";
			if (ShelfInfo.ActualQuantity == null || 
			    ShelfInfo.ReferenceQuantity == null ||
			    MainPrice == null ||
			    ShelfInfo.ActualQuantity == defaultValueForQuantity)
			{
				return string.Empty;
			}

			// All operands are nullable, but the guard above rules out null, so .Value cannot
			// throw.
			var totalPrice = ShelfInfo.ReferenceQuantity * MainPrice / ShelfInfo.ActualQuantity;
			var referencePrice = totalPrice.Value;

			// The singular wording is used only when the reference quantity is exactly 1; a
			// reference of 100 takes the plural text.
			var referenceQuantity = ShelfInfo.ReferenceQuantity == SingularQuantity ? 
				Localize.Text(Res.Msg.MSG_SINGULAR_UNITS_REFERENCE_PRICE) :
				Localize.Text(Res.Msg.MSG_PLURAL_UNITS_REFERENCE_PRICE);

			return string.Format(format, ShelfInfo.ReferenceQuantity, ShelfInfo.ReferenceUnits, referenceQuantity, Currency.ToCurrencyAndSymbolString(referencePrice));
		}

		/// <summary>
		/// Makes the notes fit one line by swapping each newline for a space; carriage returns
		/// stay.
		/// </summary>
		public string GetFormattedLabelNotes()
		{
			return LotNotes.Replace('\n', ' ');
		}

	}
}
