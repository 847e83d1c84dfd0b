/*
 * Reads one product row of the Productos sheet, turning cells into typed values, comma-separated
 * lists and derived defaults each time a property is read. Several values fall back to others:
 * FormatName uses the product name when Formato is empty, StyleText uses FormatName when Texto
 * Botón is empty, and FormatRatio uses 1 when Ratio gives no value. Prices walks the table's
 * PP/PA/PM columns through ProductColumn, groups them by list name and resolves each real header
 * with FindPriceColumn. The Has*Columns members describe the sheet layout, while the other Has*
 * members describe the cell contents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class ProductRow : Row
    {
        public ProductRow(DataRow row)
            : base(row)
        {
        }

        /// <summary>
        /// Splits on commas, trims each piece and drops blanks, so "123, ,456," yields ["123",
        /// "456"]. The space-only piece survives RemoveEmptyEntries and is removed only by the
        /// length filter. A new array is built on every read.
        /// </summary>
        public string[] ProductBarcodes => row.GetString("Código Barras")
            .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim())
            .Where(x => x.Length > 0)
            .ToArray();
        /// <summary>
        /// Uses the same split, trim and filter as ProductBarcodes. Allergens, Tags, Colors and
        /// Sizes repeat this pattern.
        /// </summary>
        public string[] Categories => row.GetString("Categorías")
            .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim())
            .Where(x => x.Length > 0)
            .ToArray();
        public string[] Allergens => row.GetString("Alérgenos")
            .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim())
            .Where(x => x.Length > 0)
            .ToArray();
        public string[] Tags => row.GetString("Etiquetas")
            .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim())
            .Where(x => x.Length > 0)
            .ToArray();        

        public string ProductName => row.GetString("Producto");

        public string PLU => row.GetString("PLU");

        public decimal? CostPrice => row.GetNullableDecimal("Precio Coste", 5);

        public string ImageFile => row.GetString("Imagen");

        public string DataSheetImageFile => row.GetString("Imagen Ficha");

        public decimal? PurchaseVatPercentage => row.GetNullableDecimal("% Impuesto Compra", 3);

        public bool? HasStockControl => row.GetNullableBool("Control Stock");

        public bool? IsSoldByWeight => row.GetNullableBool("Venta Peso");

        public string RawColor => row.GetString("Color");

        public decimal? RawRatio => row.GetNullableDecimal("Ratio", 3);

        /// <summary>
        /// True only when both preparation-time columns exist. It says nothing about whether the
        /// cells hold numbers.
        /// </summary>
        public bool HasPreparationTimes => row.HasColumn("Tiempo Preparación (minutos)") &&
            row.HasColumn("Tiempo Preaviso (minutos)");
        public int? PreparationTimeInMinutes => row.GetNullableInt("Tiempo Preparación (minutos)");
        public int? PreparationTimeWarningMinutes => row.GetNullableInt("Tiempo Preaviso (minutos)");
        /// <summary>
        /// Keeps the original cell text available next to the parsed PreparationTimeInMinutes and
        /// PreparationTimeWarningMinutes values.
        /// </summary>
        public string RawPreparationTimeInMinutes => row.GetString("Tiempo Preparación (minutos)");
        public string RawPreparationTimeWarningMinutes => row.GetString("Tiempo Preaviso (minutos)");

        /// <summary>
        /// A missing Ratio counts as one. A null RawRatio gives 1.0, while an explicit value such
        /// as 0.5 passes through unchanged.
        /// </summary>
        public decimal FormatRatio => RawRatio ?? 1.0m;
        public bool HasValidColor => row.IsValidColor("Color");
        public bool? SaleableAsMain => row.GetNullableBool("Vendible Principal");
        public bool? SaleableAsAddin => row.GetNullableBool("Vendible Añadido");

        public string FormatName
        {
            get
            {
                string value = row.GetString("Formato");
                // Compares exactly with string.Empty, so only an empty Formato falls back to the
                // product name. Any other Formato text is returned unchanged.
                if (value == string.Empty)
                {
                    value = row.GetString("Producto");
                }

                return value;
            }
        }

        public string StyleText
        {
            get
            {
                string value = row.GetString("Texto Botón");
                // If Texto Botón is empty, falls back to FormatName. With both Texto Botón and
                // Formato empty, the button text ends up as the product name.
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }

                return FormatName;
            }
        }

        public string DataSheetText => row.GetString("Texto Ficha");

        public string RawFormat => row.GetString("Formato");

        public bool IsEmpty => row.IsEmpty();

        public string FamilyName => row.GetString("Familia");
        public bool HasDataSheetText => !string.IsNullOrEmpty(row.GetString("Texto Ficha"));
        /// <summary>
        /// These are layout checks. Each is true only when both columns of its pair exist in the
        /// sheet, regardless of the cell values.
        /// </summary>
        public bool HasPreparationOptionsColumns =>
            row.HasColumn("Tipo de Preparación") && row.HasColumn("Orden de Preparación");
        public bool HasPreparationTextsColumns =>
            row.HasColumn("Texto Documento") && row.HasColumn("Texto Comanda");
        public bool HasPurchaseOptionsColumns =>
            row.HasColumn("% Impuesto Compra") && row.HasColumn("Unidad de Compra");
        /// <summary>
        /// Tests the raw text, unlike PurchaseVatPercentage, which is the parsed value.
        /// </summary>
        public bool HasPurchaseVatPercentage => !String.IsNullOrEmpty(row.GetString("% Impuesto Compra"));
        public decimal? VatPercentage => row.GetNullableDecimal("% Impuesto", 3);
        public bool HasPurchaseUnit => !string.IsNullOrEmpty(row.GetString("Unidad de Compra"));
        public bool HasStockUnit => !String.IsNullOrEmpty(row.GetString("Unidad de Medida"));
        public bool HasPreparationType => !string.IsNullOrEmpty(PreparationType);
        public string PreparationType => row.GetString("Tipo de Preparación");
        public bool HasPreparationOrder => !string.IsNullOrEmpty(PreparationOrder);
        public string PreparationOrder => row.GetString("Orden de Preparación");
        public bool HasDocumentText => !string.IsNullOrEmpty(DocumentText);
        
        public string DocumentText => row.GetString("Texto Documento");
        
        public bool HasPreparationText => !string.IsNullOrEmpty(PreparationText);

        public string PreparationText => row.GetString("Texto Comanda");

        public string PurchaseUnit => row.GetString("Unidad de Compra");
        public string StockUnit => row.GetString("Unidad de Medida");
        /// <summary>
        /// Suppose the headers are "PP Salón", "PA Salón" and "PP  Terraza". They give the names
        /// "Salón", "Salón" and "Terraza", and the case-sensitive Distinct leaves two. Each name
        /// gets a PriceItem whose prices are read from the headers FindPriceColumn resolves for "PP
        /// ", "PA " and "PM ". IsMenuItemPriceDefined is HasColumn of the resolved PM header, so
        /// for Terraza it asks about "PM Terraza". The array is rebuilt on every read.
        /// </summary>
        public IEnumerable<PriceItem> Prices => 
            ProductColumn.GetPriceColumns(row.Table)
                .Select(ProductColumn.GetPriceListName)
                .Distinct()
                .Select(saleCenter =>
                    new PriceItem
                    {
                        PriceListName = saleCenter,
                        MainPrice = row.GetNullableDecimal(FindPriceColumn("PP ", saleCenter), 2),
                        AddinPrice = row.GetNullableDecimal(FindPriceColumn("PA ", saleCenter), 2),
                        MenuItemPrice = row.GetNullableDecimal(FindPriceColumn("PM ", saleCenter), 2),
                        IsMenuItemPriceDefined = row.HasColumn(FindPriceColumn("PM ", saleCenter))
                    })
                .ToArray();

        /// <summary>
        /// Finds the real header for a prefix and a list name, matching the prefix ordinally and
        /// the list name after GetPriceListName's trimming. For "PP " and "Terraza" it returns "PP
        /// Terraza", double space included. When no column matches, it returns prefix plus list
        /// name, such as "PM Terraza", a header not in the table that callers still pass to the row
        /// helpers.
        /// </summary>
        private string FindPriceColumn(string prefix, string saleCenter)
        {
            var column = ProductColumn.GetPriceColumns(row.Table)
                .FirstOrDefault(c => c.ToString().StartsWith(prefix, StringComparison.Ordinal) &&
                    ProductColumn.GetPriceListName(c) == saleCenter);
            return column == null ? prefix + saleCenter : column.ToString();
        }
        public Color Color => row.GetColor("Color");
        /// <summary>
        /// True when Formato is empty, because FormatName then falls back to the product name, or
        /// when Formato equals the product name exactly.
        /// </summary>
        public bool IsBaseFormat => ProductName == FormatName;
        public bool HasImage => !string.IsNullOrEmpty(ImageFile);
        public bool HasDataSheetImage => !string.IsNullOrEmpty(DataSheetImageFile);
        /// <summary>
        /// Builds the whole barcode array just to test whether it has an element.
        /// </summary>
        public bool HasBarcodes => ProductBarcodes.Any();
        public bool HasPLU => !string.IsNullOrEmpty(PLU);
        public string[] Colors => row.GetString("Colores")
            .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim())
            .Where(x => x.Length > 0)
            .ToArray();
        public string[] Sizes => row.GetString("Tallas")
            .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim())
            .Where(x => x.Length > 0)
            .ToArray();
        /// <summary>
        /// Needs at least one entry in both Tallas and Colores, so a product with only sizes gives
        /// false.
        /// </summary>
        public bool HasSizeAndColor => Sizes.Any() && Colors.Any();
    }
}
