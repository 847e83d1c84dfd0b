/*
 * Fills the AppointmentsByDayReport definition from an AppointmentsByDayReportDTO. The constructor
 * fixes two display options. GetParameters turns company text, the date range and localized
 * captions into report parameters, and GetDataSources hands over the appointment rows.
 * showOnlyPending acts only on the rows, while showWorkplace reaches the report as a parameter
 * value, so the two options work at different stages.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.Reports
{
	public class AppointmentsByDayReportBuilder : ReportBuilder
	<AppointmentsByDayReportDTO>
	{
		/// <summary>
		/// When true, only appointments whose Status is AppointmentStatus.Pending reach the report;
		/// set once per builder instance.
		/// </summary>
		private readonly bool showOnlyPending;
		private readonly bool showWorkplace;

		public AppointmentsByDayReportBuilder(
			Func<Stream, string, Stream> localizeReport,
			bool showOnlyPending,
			bool showWorkplace)
			: base(localizeReport)
        {
            this.showOnlyPending = showOnlyPending;
			this.showWorkplace = showWorkplace;
		}

        protected override string GetEmbeddedResourceName()
		{
			return  "AppointmentsByDayReport";
		}

		protected override IEnumerable<ReportParameter> GetParameters(
			AppointmentsByDayReportDTO report)
		{
        yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
        yield return new ReportParameter("CompanyDetails", report.CompanyDetails);  
        // The trailing false marks From and To as hidden parameters, and ToShortDateString formats
        // them in the current culture.
        yield return new ReportParameter("From", report.From.ToShortDateString(), false);
        yield return new ReportParameter("To", report.To.ToShortDateString(), false);
        // Passed as the text "True" or "False"; with no visibility flag it keeps the
        // ReportParameter default of visible.
        yield return new ReportParameter("ShowWorkplace", showWorkplace.ToString());
            yield return new ReportParameter(
			 "RPT_CIF",
			 Localize.Text(Doc.RPT_CIF), false);
			yield return new ReportParameter(
			 "RPT_SURCHAGE_NOT_INCLUDED",
			 Localize.Text(Doc.RPT_SURCHAGE_NOT_INCLUDED), false);
            
            yield return new ReportParameter(

             "RPT_WORKPLACE_HEADER",

             Localize.Text(Doc.RPT_WORKPLACE_HEADER), false);
            yield return new ReportParameter(
             "RPT_COMPANIONS",
             Localize.Text(Doc.RPT_COMPANIONS), false);
            yield return new ReportParameter(
             "RPT_APPOINTMENTS",
             Localize.Text(Doc.RPT_APPOINTMENTS), false);
        }

		protected override IEnumerable<ReportDataSource> GetDataSources(
			AppointmentsByDayReportDTO report)
		{
			// Where is deferred, so the pending filter runs when the rows are enumerated, not
			// here; with the option off the whole Appointments collection is passed unchanged.
			yield return new ReportDataSource("Appointments", 
				showOnlyPending ? report.Appointments.Where(
					a => a.Status == AppointmentStatus.Pending) : 
					report.Appointments);
		}
	}
}
