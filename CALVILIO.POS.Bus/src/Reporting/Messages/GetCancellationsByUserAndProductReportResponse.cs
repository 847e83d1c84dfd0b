/*
 * Response that carries the cancellations-by-user-and-product report. The constructor creates a
 * new DTO, so Report starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetCancellationsByUserAndProductReportResponse : AbstractMessage
{
	public GetCancellationsByUserAndProductReportResponse()
	{
		Report = new CancellationsByUserAndProductReportDTO();
	}
	public CancellationsByUserAndProductReportDTO Report { get; set; }
}
