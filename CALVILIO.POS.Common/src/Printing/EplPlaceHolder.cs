/*
 * Holds fixed tokens, each Spanish text between double hash marks, for building label output.
 * Because these are const fields, their values are copied into calling assemblies when those are
 * compiled, so a changed value reaches other assemblies only after they are rebuilt.
 */
namespace CALVILIO.POS.Common.Printing{

    /// <summary>
    /// Placeholders to use in the EPL label templates defined at the printer
    /// </summary>
    public static class EplPlaceHolder {
        #region Constants
        public const string PRODUCT_NAME = "##Producto##";
        public const string PRODUCT_PRICE = "##Precio##";
        public const string PRODUCT_BARCODE = "##Código##";
        public const string SERIAL_NUMBER_BARCODE = "##Num. Serie##";
        public const string LOT_NUMBER = "##Num. Lote##";
        public const string EXPIRATION_DATE = "##Fec. Cad.##";
        public const string PACKING_DATE = "##Fec. Env.##";
        public const string SIZE = "##Talla##";
        public const string COLOR = "##Color##";
        public const string REFERENCE_PRICE = "##El kilo sale a XXX##";
        public const string ACTUAL_QUANTITY = "##Cantidad##";
        #endregion
    }
}
