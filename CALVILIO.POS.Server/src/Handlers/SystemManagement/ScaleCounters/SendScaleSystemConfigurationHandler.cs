/*
 * Exports every scale counter's configuration through the scale system service controller. The
 * export is audited with the summary details, and those same details are returned to the caller.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.ScaleSystem;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters;

public class SendScaleSystemConfigurationHandler : AutoCommitMessageHandler<SendScaleSystemConfigurationRequest>
{
	private readonly IAuditEventDAO audit;
	private readonly IScaleSystemServiceController controller;

	public SendScaleSystemConfigurationHandler(
		IAuditEventDAO audit,
		IScaleSystemServiceController controller)
	{
		this.audit = audit;
		this.controller = controller;
	}

	protected override AbstractMessage Process(SendScaleSystemConfigurationRequest request)
	{
		// ExportAll runs before the audit is registered. If it throws, no audit event is written
		// and no response is built.
		var summary = this.controller.ExportAll();
		this.audit.Register(Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.ScaleCounter_Export,
			request)
			.Text(Res.Msg.MSG_SCALE_COUNTERS_DATA_EXPORTED)
			.Details(summary.Details));
		// The caller receives the same Details object that was written into the audit event.
		return new SendScaleSystemConfigurationResponse()
		{
			Result = summary.Details
		};
	}
}
