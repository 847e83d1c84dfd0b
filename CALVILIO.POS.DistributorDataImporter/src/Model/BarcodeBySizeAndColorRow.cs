/*
 * Maps one row of the barcode-by-size-and-colour sheet to product, size, colour and barcode names.
 * The values are read once in the constructor, trimmed, and empty when a column is missing; the
 * Has properties treat an empty value as absent.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class BarcodeBySizeAndColorRow : Row
	{
		readonly string productName;
		readonly string sizeName;
		readonly string colorName;
		readonly string barcode;

		public BarcodeBySizeAndColorRow(DataRow row)
			: base(row)
		{
			productName = row.GetString("Producto");
			sizeName = row.GetString("Talla");
			colorName = row.GetString("Color");
			barcode = row.GetString("Código Barras");
		}

		public string ProductName => productName;
		public string SizeName => sizeName;
		public string ColorName => colorName;
		public string Barcode => barcode;
		public bool HasBarcode => !string.IsNullOrEmpty(Barcode);
		public bool HasSize => !string.IsNullOrEmpty(SizeName);
		public bool HasColor => !string.IsNullOrEmpty(ColorName);
		public bool HasProduct => !string.IsNullOrEmpty(ProductName);
		
	}
}
