/*
 * Answers a force-upload request by calling Awake on the upload manager inside an auto-committed
 * transaction and returning an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.GStock.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.GStock;

public class ForceGStockUploadHandler : AutoCommitMessageHandler<ForceGStockUploadRequest>
{
	private readonly IGStockUploadManager manager;

	public ForceGStockUploadHandler(IGStockUploadManager manager)
	{
		this.manager = manager;
	}

	protected override AbstractMessage Process(ForceGStockUploadRequest request)
	{
		manager.Awake();

		return new ForceGStockUploadResponse();
	}
}
