/*
 * Returns every image the DAO finds and passes the request's MaxImageSize through to the DAO
 * query. Nothing is filtered or mapped here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetAllImagesHandler : AutoCommitMessageHandler<GetAllImagesRequest>
	{
		private readonly IImageDAO dao;

		public GetAllImagesHandler(IImageDAO dao)
		{
			this.dao = dao;
		}

		protected override AbstractMessage Process(GetAllImagesRequest request)
		{
			return new GetAllImagesResponse
			{
				Images = dao.FindAll(request.MaxImageSize)
			};
		}
	}
}
