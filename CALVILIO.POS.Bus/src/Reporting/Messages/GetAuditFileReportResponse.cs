/*
 * Response that holds the audit report file as bytes. Report is an empty array rather than null by
 * default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetAuditFileReportResponse : AbstractMessage
{
	public GetAuditFileReportResponse()
	{
		Report = Array.Empty<Byte>();
	}
	public Byte[] Report { get; set; }
}
