/*
 * Marker tokens, each delimited by double hash signs, naming the product, price, lot, date, size,
 * colour, quantity, allergen and free-text fields of a label.
 */
namespace CALVILIO.POS.Common.Printing
{
    /// <summary>
    /// Public const strings are copied into calling assemblies at compile time, so changing a token
    /// here means rebuilding those assemblies; several tokens hold accented letters, so any text
    /// compared against them has to keep those characters intact.
    /// </summary>
    public static class LabelPlaceHolder
    {
        public const string PRODUCT_NAME = "##Producto##";

        public const string PRODUCT_MAIN_PRICE = "##Precio##";
        public const string PRODUCT_ADDIN_PRICE = "##Precio Añadido##";
        public const string PRODUCT_MENU_ITEM_PRICE = "##Precio Supl. Menú##";

        /// <summary>
        /// The Alt. variants mirror the three prices above, one each for the main, add-in and
        /// menu-item price.
        /// </summary>
        public const string PRODUCT_ALTERNATIVE_MAIN_PRICE = "##Precio Alt.##";
        public const string PRODUCT_ALTERNATIVE_ADDIN_PRICE = "##Precio Añadido Alt.##";
        public const string PRODUCT_ALTERNATIVE_MENU_ITEM_PRICE = "##Precio Supl. Menú Alt.##";

        public const string PRODUCT_BARCODE = "##Código##";

        public const string LOT_NUMBER = "##Num. Lote##";
        public const string EXPIRATION_DATE = "##Fec. Cad.##";
        public const string PACKING_DATE = "##Fec. Env.##";

        public const string PRODUCT_LABEL_1 = "##Texto 1##";
        public const string PRODUCT_LABEL_2 = "##Texto 2##";
        public const string PRODUCT_LABEL_3 = "##Texto 3##";
        public const string PRODUCT_LABEL_4 = "##Texto 4##";
        public const string PRODUCT_LABEL_5 = "##Texto 5##";

        public const string CURRENT_DATE = "##Fec. Impr.##";

        public const string SIZE = "##Talla##";

        public const string COLOR = "##Color##";

        public const string REFERENCE_PRICE = "##El kilo sale a XXX##";

        public const string ACTUAL_QUANTITY = "##Cantidad##";

        public const string LOT_NOTES = "##Notas del Lote##";

        public const string ALLERGENS = "##Alérgenos##";
    }
}
