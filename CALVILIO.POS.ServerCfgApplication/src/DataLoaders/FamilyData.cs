/*
 * Fluent builder for one product family: name, color or image, VAT type and an ordered list of
 * ProductData. Product calls append entries, and the offer and purchase methods change only the
 * most recently added product, so they must follow the Product call they refer to. FamilyVat reads
 * from the current unit-of-work session and needs one open.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
	public class FamilyData
	{
		#region Fields
		private readonly List<ProductData> products;
		#endregion

		#region Constructors
		public FamilyData()
		{
			Name = "";
			Color = Domain.Style.DefaultBackColor;
			Image = "";
			products = new List<ProductData>();
			VatType = VatType.General;
		}
		#endregion

		#region Properties
		public string Name { get; set; }
		public Color Color { get; set; }
		public string Image { get; set; }
		public VatType VatType { get; internal set; }

		public IEnumerable<ProductData> Products
		{
			get { return products; }
		}

		/// <summary>
		/// General maps to Vat id 4 and every other VatType to id 3; Session.Get returns null when
		/// no row has that id.
		/// </summary>
		public Vat FamilyVat => VatType == VatType.General ? UnitOfWork.CurrentSession.Get<Vat>(4) : UnitOfWork.CurrentSession.Get<Vat>(3);
		#endregion

		#region Public API
		public FamilyData Product(string name, Color color, decimal? price)
		{
			var productData = new ProductData(this) {Name = name, Color = color, Price = price};
			products.Add(productData);
			return this;
		}

		public FamilyData Product(string name, string image, decimal? price)
		{
			var productData = new ProductData(this) { Name = name, Image = image, Price = price };
			products.Add(productData);
			return this;
		}

		public FamilyData WithFamilyVat(VatType type)
		{
			VatType = type;
			return this;
		}
		#endregion

		#region With & Loading props
		private ProductData LastProduct
		{
			// Last() throws InvalidOperationException when no Product has been added yet, so every
			// modifier below fails on an empty family.
			get { return products.Last(); }
		}

		public FamilyData Pack2x1()
		{
			LastProduct.Has2x1Offer = true;
			return this;
		}

		public FamilyData Discount50()
		{
			LastProduct.Has50DiscountOffer = true;
			return this;
		}

		public FamilyData PurchaseVat(VatType type)
		{
			LastProduct.PurchaseVatType = type;
			return this;
		}

		public FamilyData PurchaseToSaleUnitFactor(decimal unitFactor)
		{
			LastProduct.PurchaseToSaleUnitFactor = unitFactor;
			return this;
		}

		/// <summary>
		/// Returns this unchanged, only to make chains like .Product(...).With.Pack2x1() read
		/// naturally.
		/// </summary>
		public FamilyData With { get { return this; } }
		#endregion
	}
}
