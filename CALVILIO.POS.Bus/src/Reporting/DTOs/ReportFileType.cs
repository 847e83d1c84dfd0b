/*
 * Report output formats, PDF or Excel, each carrying a localizable description key.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public enum ReportFileType
    {
        [LocalizableDescription("ENUM_REPORT_FILE_TYPE_PDF")] PDF,
        [LocalizableDescription("ENUM_REPORT_FILE_TYPE_EXCEL")] Excel
    }
}
