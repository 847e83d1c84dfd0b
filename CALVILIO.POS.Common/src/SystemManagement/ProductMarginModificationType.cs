namespace CALVILIO.POS.Common.SystemManagement;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Enumerar tipos de Modificacion de margen.
/// </summary>
public enum ProductMarginModificationType
{
        /// <summary>
        /// Agrega el margen asociada en todos los productos que comparten un proveedor.
        /// </summary>
        [LocalizableDescription("ENUM_PRODUCT_MARGIN_MODIFICATION_FIXED_MARGIN_TYPE")]
        FixedMargin,

        /// <summary>
        /// Modifica el % de mejor Compra para que resulte en el margen seleccionado.
        /// </summary>
        [LocalizableDescription("ENUM_PRODUCT_MARGIN_MODIFICATION_LAST_MARGIN_TYPE")]
        LastMargin,
}
