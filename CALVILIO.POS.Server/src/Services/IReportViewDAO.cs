/*
 * Stores named saved views for each report id, each with a JSON configuration and a default flag.
 * Views can be marked default, have the default cleared, be removed, or be listed by report id.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Server.Services
{
	public interface IReportViewDAO
	{
		void Add(string reportId, string name, string jsonConfiguration, bool isDefault);
		void MarkAsDefault(string reportId, string name);
		void ClearDefault(string reportId);
		void Remove(string reportId, string name);
		ReportViewDTO[] FindByReport(string reportId);
	}
}
