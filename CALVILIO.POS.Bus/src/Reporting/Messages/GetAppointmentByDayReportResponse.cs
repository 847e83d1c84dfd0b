/*
 * Response that carries the appointments-by-day report. The constructor creates a new
 * AppointmentsByDayReportDTO, so Report is non-null by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetAppointmentByDayReportResponse : AbstractMessage
{
	public GetAppointmentByDayReportResponse()
	{
		Report = new AppointmentsByDayReportDTO();
	}
	public AppointmentsByDayReportDTO Report { get; set; }
}
