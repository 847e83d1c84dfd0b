/*
 * Answers a force-update request by calling Awake on the injected manager and returning an empty
 * response, without opening a transaction of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Common;

public class ForceMyAgoraUpdateHandler : AbstractMessageHandler<ForceMyAgoraUpdateRequest>
{
	private readonly IMyAgoraManager manager;

	public ForceMyAgoraUpdateHandler(IMyAgoraManager manager)
	{
		this.manager = manager;
	}

	public override AbstractMessage Handle(ForceMyAgoraUpdateRequest message)
	{
		manager.Awake();

		return new ForceMyAgoraUpdateResponse();
	}
}
