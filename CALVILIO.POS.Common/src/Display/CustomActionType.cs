namespace CALVILIO.POS.Common.Display
{
    /// <summary>
    /// Enumera los tipos de operaciones disponibles para invocar como acciones personalizadas
    /// </summary>
    public enum CustomActionType
    {
        /// <summary>
        /// Ejecución de un proceso externo
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_CUSTOM_ACTION_COMMAND_TYPE_EXTERNAL")]
        External,

        /// <summary>
        /// Hacer directamente el cobro del ticket/factura sin pasar por la cash-control-view.
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_CUSTOM_ACTION_COMMAND_TYPE_DIRECT_PAYMENT")]
        DirectPayment,

        /// <summary>
        /// Aplicar un descuento predefinido a la venta.
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_CUSTOM_ACTION_COMMAND_TYPE_NAMED_DISCOUNT")]
        NamedDiscount,

        /// <summary>
        /// Permite seleccionar la tarifa que se va a aplicar al ticket en curso
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_CUSTOM_ACTION_COMMAND_TYPE_PRICE_LIST")]
        PriceList,

        /// <summary>
        /// Te lleva a una lista de ofertas con las que puedes promocionar tu venta actual
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_CUSTOM_ACTION_COMMAND_TYPE_OFFER")]
        Offer
    }
}
