namespace CALVILIO.POS.Common.SystemManagement;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Enumerar los tipos de producto.
/// </summary>
public enum ProductRoleToModify
{
    /// <summary>
    /// Todos los productos.
    /// </summary>
    [LocalizableDescription("ENUM_PRODUCT_ROLE_TO_MODIFY_ALL")]
    All,

    /// <summary>
    /// Productos cuyo precio corresponde a su precio principal.
    /// </summary>
    [LocalizableDescription("ENUM_PRODUCT_ROLE_TO_MODIFY_MAIN_PRICE")]
    MainPrice,

    /// <summary>
    /// Productos cuyo precio corresponde a un 'addin'.
    /// </summary>
    [LocalizableDescription("ENUM_PRODUCT_ROLE_TO_MODIFY_ADDIN_PRICE")]
    AddinPrice,

    /// <summary>
    /// Productos cuyo precio corresponde a un item de menu.
    /// </summary>
    [LocalizableDescription("ENUM_PRODUCT_ROLE_TO_MODIFY_MENUITEM_PRICE")]
    MenuItemPrice,
}
