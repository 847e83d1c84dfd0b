namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Define los posibles tipos de IVA que se pueden configurar. Por el momento sólo hemos implementado los de España, en el futuro no hay inconvenientes en ampliar.
    /// </summary>
    public enum VatType
    {
        /// <summary>
        /// IVA is 0 and is the default. Others is last, so any new type added before it renumbers
        /// Others. This matters wherever the value is stored as a number.
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VAT_TYPE_IVA")]
        IVA,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VAT_TYPE_IGIC")]
        IGIC,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VAT_TYPE_IPSI")]
        IPSI,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VAT_TYPE_OTHERS")]
        Others
    }
}
