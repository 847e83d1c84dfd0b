/*
 * Returns the queue's pending uploads as the response, read inside an auto-committed transaction.
 * The result of GetAllPendingUploads is passed on as returned, with no filtering or ordering here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.GStock.Messages;
using CALVILIO.POS.Infrastructure.GStock;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.GStock;

public class GetGStockPendingUploadsHandler : AutoCommitMessageHandler<GetGStockPendingUploadsRequest>
{
	private readonly IGStockUploadQueue queue;

	public GetGStockPendingUploadsHandler(IGStockUploadQueue queue)
	{
		this.queue = queue;
	}

	protected override AbstractMessage Process(GetGStockPendingUploadsRequest request)
	{
		return new GetGStockPendingUploadsResponse
		{
			Uploads = queue.GetAllPendingUploads()
		};
	}
}
