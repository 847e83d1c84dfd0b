/*
 * Feeds the "SmartMenuPaymentQRsSheet" layout a single data source of QR image files and passes no
 * parameters of its own. IncludeDefaultParameters is not overridden, so the two logo parameters
 * are still added.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Reports
{
    public class SmartMenuPaymentQRsSheetBuilder : ReportBuilder<SmartMenuPaymentQRsSheetDTO>
    {
        public SmartMenuPaymentQRsSheetBuilder(Func<Stream, string, Stream> localizeReport) 
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "SmartMenuPaymentQRsSheet";
        }

        protected override IEnumerable<ReportParameter> GetParameters(SmartMenuPaymentQRsSheetDTO reports)
        {
            return Enumerable.Empty<ReportParameter>();
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(SmartMenuPaymentQRsSheetDTO report)
        {
            // The query is deferred, so the projection runs only when the report reads the data
            // source. Each file name loses its directory and extension, for example
            // "qr/table7.png" becomes "table7".
            yield return new ReportDataSource("SmartMenuPaymentQRs", 
                from x in report.QRFiles
                select new FileContentDTO
                           {
                               FileName = Path.GetFileNameWithoutExtension(x.FileName),
                               Data = x.Data
                           });

        }
    }
}
