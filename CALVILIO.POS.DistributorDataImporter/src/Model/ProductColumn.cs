/*
 * Names the Productos sheet and its column headers as constants, and recognises per-price-list
 * price columns by their header prefix. A price column is any header starting with "PP ", "PA " or
 * "PM ". The rest of the header, trimmed, is the price-list name, which ProductRow.Prices uses to
 * group the three kinds of price for one list. ProductRow reads its cells with the same literal
 * strings as these constants, so a renamed header has to change in both places.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public static class ProductColumn
    {
        public const string TABLE_NAME = "Productos";

        public const string PRODUCT = "Producto";
        public const string FAMILY = "Familia";
        public const string CATEGORIES = "Categorías";
        public const string ALLERGENS = "Alérgenos";
        public const string TAGS = "Etiquetas";
        public const string FORMAT = "Formato";
        public const string RATIO = "Ratio";
        public const string COLOR = "Color";
        public const string IMAGE = "Imagen";
        public const string DATASHEET_IMAGE = "Imagen Ficha";
        public const string BARCODE = "Código Barras";
        public const string COST_PRICE = "Precio Coste";
        public const string VAT_PERCENTAGE = "% Impuesto";
        public const string PLU = "PLU";
        public const string STYLE_TEXT = "Texto Botón";
        public const string DATASHEET_TEXT = "Texto Ficha";
        public const string PREPARATION_TYPE = "Tipo de Preparación";
        public const string PREPARATION_ORDER = "Orden de Preparación";
        public const string PREPARATION_TIME = "Tiempo Preparación (minutos)";
        public const string PREPARATION_WARNING_TIME = "Tiempo Preaviso (minutos)";
        public const string PURCHASE_VAT_PERCENTAGE = "% Impuesto Compra";
        public const string PURCHASE_UNIT = "Unidad de Compra";
        public const string STOCK_UNIT = "Unidad de Medida";
        public const string STOCK_CONTROL = "Control Stock";
        public const string SOLD_BY_WEIGHT = "Venta Peso";
        public const string DOCUMENT_TEXT = "Texto Documento";
        public const string PREPARATION_TEXT = "Texto Comanda";
        public const string SALEABLE_AS_MAIN = "Vendible Principal";
        public const string SALEABLE_AS_ADDIN = "Vendible Añadido";
        public const string SIZES = "Tallas";
        public const string COLORS = "Colores";

        /// <summary>
        /// The match is case-sensitive and needs the space after the two letters. "PP Salón" is a
        /// price column, while "pp Salón" and "PPSalón" are not.
        /// </summary>
        public static bool IsPriceColumn(DataColumn column)
        {
            return Regex.IsMatch(column.ColumnName, "^(PP |PA |PM )");
        }

        /// <summary>
        /// Removes the leading prefix and trims what is left, so "PP  Terraza " gives "Terraza".
        /// This is how headers that differ only in spacing end up under one list name.
        /// </summary>
        public static string GetPriceListName(DataColumn column)
        {
            return Regex.Replace(column.ColumnName, "^(PP |PA |PM )", "").Trim();
        }

        /// <summary>
        /// Filters lazily in column order, so a caller that enumerates the result twice runs the
        /// regex again.
        /// </summary>
        public static IEnumerable<DataColumn> GetPriceColumns(DataTable table)
        {
            return table.Columns
                .Cast<DataColumn>()
                .Where(IsPriceColumn);
        }
    }
}
