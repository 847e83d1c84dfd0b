/*
 * Returns the image with request.ImageId from the general image provider. It follows the same
 * pattern as the customer-display handler but uses a separate provider.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetImageHandler : AutoCommitMessageHandler<GetImageRequest>
	{
		private readonly IImageProvider provider;

		public GetImageHandler(IImageProvider provider)
		{
			this.provider = provider;
		}

		protected override AbstractMessage Process(GetImageRequest request)
		{
			return new GetImageResponse
			{
				Image = provider.GetImage(request.ImageId),
			};
		}
	}
}
