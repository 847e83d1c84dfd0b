namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Representa los estados posibles de un Inventario.
/// </summary>
public enum InventoryState
{
    /// <summary>
    /// Inventario Borrador.
    /// </summary>
    [LocalizableDescription("ENUM_INVENTORY_STATE_DRAFT")]
    Draft,

    /// <summary>
    /// Inventario Confirmado.
    /// </summary>
    [LocalizableDescription("ENUM_INVENTORY_STATE_CONFIRMED")]
    Confirmed,
}
