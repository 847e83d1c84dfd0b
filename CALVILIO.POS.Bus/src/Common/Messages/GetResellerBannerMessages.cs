/*
 * TypeScript-marked request and response pair; unlike sibling responses, the constructor leaves
 * Banner null, so consumers must check it.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Messages
{
	[TypeScriptMessage]
	public class GetResellerBannerRequest : AbstractMessage
	{
		public GetResellerBannerRequest() { }
	}

	[TypeScriptMessage]
	public class GetResellerBannerResponse : AbstractMessage
	{
		public ResellerBannerDTO Banner { get; set; }
		public GetResellerBannerResponse() {}
	}
}
