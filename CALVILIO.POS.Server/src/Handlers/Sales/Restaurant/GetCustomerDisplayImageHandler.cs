/*
 * Returns the image with request.ImageId from the customer-display image provider, passed through
 * unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetCustomerDisplayImageHandler : AutoCommitMessageHandler<GetCustomerDisplayImageRequest>
	{
		private readonly ICustomerDisplayImageProvider provider;

		public GetCustomerDisplayImageHandler(ICustomerDisplayImageProvider provider)
		{
			this.provider = provider;
		}

		protected override AbstractMessage Process(GetCustomerDisplayImageRequest request)
		{
			return new GetCustomerDisplayImageResponse
			{
				Image = provider.GetImage(request.ImageId),
			};
		}
	}
}
