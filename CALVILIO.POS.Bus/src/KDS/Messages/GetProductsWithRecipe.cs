/*
 * The request has no fields of its own and implements IHubClientToHubMessage; the response returns
 * Products, which starts as an empty array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class GetProductsWithRecipeRequest : AbstractMessage, IHubClientToHubMessage
{
}

[TypeScriptMessage]
public class GetProductsWithRecipeResponse : AbstractMessage
{
	public GetProductsWithRecipeResponse()
	{
        Products = [];
    }

	public ProductWithRecipeDTO[] Products { get; set; }
}
