namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Formatos de exportación.
/// </summary>
public enum ProductExportFormat
{
    /// <summary>
    /// Excel.
    /// </summary>
    [LocalizableDescription("ENUM_PRODUCT_EXPORT_FORMAT_EXCEL")]
    Excel,

    /// <summary>
    /// CSV.
    /// </summary>
    [LocalizableDescription("ENUM_PRODUCT_EXPORT_FORMAT_CSV")]
    Csv
}
